/*
 * Close-up window with a quit button. While the window is enabled, its click handler is attached
 * to InputManager, and a click on quit asks the _GUI Interface to close the view named after this
 * object's parent.
 */
using UnityEngine;

public class VistaravvicinataWindow : MonoBehaviour
{
		public GameObject quitButton;
		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}
		
		void OnClick (InputEventArgs e)
		{
				if (e.hit_obj == quitButton) {
						// The parent's name tells Interface which close-up to close.
						GameObject.Find ("_GUI").GetComponent<Interface> ().CloseVistaRavvicinata (transform.parent.gameObject.name);
				}  
		}
		
		void OnOver (MouseOverArgs e)
		{
		}
		
		public void OnEnable ()
		{
				InputManager.Mouse0DownAttach (new InputManager.MouseButtonPressed (OnClick));
				InputManager.MouseOverAttach (new InputManager.MouseOver (OnOver));
		}
		
		public void OnDisable ()
		{
				InputManager.Mouse0DownDetach (new InputManager.MouseButtonPressed (OnClick));
				InputManager.MouseOverDetach (new InputManager.MouseOver (OnOver));
		}
}
