/*
 * Event data naming the dragged object and the drag's target object.
 */
using System;
using UnityEngine;

public class DragArgs : EventArgs {
	public GameObject drag_obj;
	public GameObject target_obj;
}
