/*
 * A drop target. While enabled it listens to Interface.DragComplete and reacts when the object
 * named ITEM_02 is released over it.
 */
using UnityEngine;

public class DragTargetTemplate : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	
	
	
	
	
	void OnDragEnd(DragArgs e)
	{
		if( InputManager.lastObjHit == gameObject
			&& e.drag_obj.name == "ITEM_02")
		{
			Interface.DragSuccess(e.drag_obj);	
			iTween.ShakeScale(gameObject, new Vector3(1.5f,1.5f,1.5f), 1.0f);
		}	
	}
	
	// Interface delegates, remember to remove to avoid memory leaks
	public void OnEnable() {
		Interface.DragComplete += new Interface.DragEvent(OnDragEnd);    
	}
	
	public void OnDisable() {
		// A new delegate for the same method and target compares equal, so this removes the one
		// added in OnEnable.
		Interface.DragComplete -= new Interface.DragEvent(OnDragEnd);   
	}
}
