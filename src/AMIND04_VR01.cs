/*
 * On enable, sets logic element AMIND04_TRNUMERI active unless it is already done, then attaches
 * click and drag handlers whose bodies are empty.
 */
using UnityEngine;

public class AMIND04_VR01 : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void OnEnable()
	{
		if (!LogicManager.FindLeInLogic("AMIND04_TRNUMERI").done)
		{
			LogicManager.FindLeInLogic("AMIND04_TRNUMERI").active = true;	
		}
		InputManager.Mouse0DownAttach(OnClick);
		Interface.DragComplete += OnDragEnd;	
	}
	public void OnDisable()
	{
		InputManager.Mouse0DownDetach(OnClick);
		Interface.DragComplete -= OnDragEnd;	
	}
	
	public virtual void OnClick(InputEventArgs e)
	{
	}
	
	private void OnDragEnd(DragArgs e)
	{
	}
}
