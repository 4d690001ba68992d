/*
 * A component with only an empty Start; it has no effect at runtime.
 */
using UnityEngine;

public class ExitZoom : MonoBehaviour {

	void Start () {
	
	}
	

}
