/*
 * Scrolls the credits object upward at 0.75 units per second until its y reaches 73. A left-button
 * drag moves the object freely, and a press that lands on the Back object loads MENU.
 */
using UnityEngine;

public class Credits : MonoBehaviour {
	
	Vector3 scrollVelocity;
	float goalY = 73;
	
	Vector3 lastMousePos = Vector3.zero;
	
	
	bool isDraggin;
	
	//Button
	GameObject back;
	
	// Use this for initialization
	void Start () {
		scrollVelocity = new Vector3(0, 0.75f, 0);
		
		//Setup pulsanti
		back = GameObject.Find("Back");
	}
	
	// Update is called once per frame
	void Update () {

		if(isDraggin)
		{
			
			if(Input.GetMouseButtonUp(0))
			{
				isDraggin = false;
				return;
			}
			
			
			
			// This takes the mouse travel since the last frame and divides it by 50, so dragging
			// 100 pixels up gives -100 and raises the object by 2 units; drags are not limited by
			// goalY.
			lastMousePos.y -= Input.mousePosition.y;
			gameObject.transform.position = new Vector3(gameObject.transform.position.x, 
														gameObject.transform.position.y - lastMousePos.y/50,
														gameObject.transform.position.z);
			
			
			lastMousePos = Input.mousePosition;
			return;
			
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			if(InputManager.lastObjHit == back)
			{
				Application.LoadLevel("MENU");
				return;
			}
				
			
			isDraggin = true;
			
			lastMousePos = Input.mousePosition;
			
			
		}else
		if(gameObject.transform.position.y < goalY )
			gameObject.transform.position = gameObject.transform.position + scrollVelocity * Time.deltaTime;
		
		
		
		
	}
}
