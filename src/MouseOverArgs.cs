/*
 * Hover change data: the previous and new objects and items under the pointer.
 */
using System;
using UnityEngine;

public class MouseOverArgs : EventArgs {
	public GameObject prev_over_obj;
	public GameObject new_over_obj;
	
	public GameObject prev_over_item;
	public GameObject new_over_item;
}
