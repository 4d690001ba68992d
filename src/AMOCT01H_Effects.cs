/*
 * Sets the main camera's bloom threshold to 2 whenever this component is enabled.
 */
using UnityEngine;

public class AMOCT01H_Effects : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	}
	
	void OnEnable ()
	{
		Camera.main.GetComponent<BloomAndLensFlares>().bloomThreshhold = 2f;
	}

	void OnDisable ()
	{
		
	}
}
