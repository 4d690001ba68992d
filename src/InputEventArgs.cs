/*
 * Click event data: the object hit, the hit point and the pointer position.
 */
using System;
using UnityEngine;

public class InputEventArgs : EventArgs {
	public GameObject hit_obj;
	public Vector3 hit_pos;
	public Vector3 mouse_pos;
}
