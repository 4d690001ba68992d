/*
 * Sets the main camera's bloom threshold to 0.7 each time this component is enabled.
 */
using UnityEngine;

public class AMOCT01_Effects : MonoBehaviour {


	// Use this for initialization
	void Start ()
	{
	}
	
	void OnEnable ()
	{
		Camera.main.GetComponent<BloomAndLensFlares>().bloomThreshhold = 0.7f;
	}

	void OnDisable ()
	{
		
	}
}
