/*
 * Sets the main camera's bloom threshold to 0.36 each time this component is enabled.
 */
using UnityEngine;

public class AMOCT02_Effects : MonoBehaviour {


	// Use this for initialization
	void Start ()
	{
	}
	
	void OnEnable ()
	{
		Camera.main.GetComponent<BloomAndLensFlares>().bloomThreshhold = 0.36f;
	}

	void OnDisable ()
	{
		
	}
}
