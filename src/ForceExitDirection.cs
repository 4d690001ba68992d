/*
 * Holds a single serialized float, ForceAngle, and has no behaviour.
 */
using UnityEngine;

public class ForceExitDirection : MonoBehaviour {
	
	
	public float ForceAngle;
}
