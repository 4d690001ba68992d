/*
 * On enable, sets the main camera's bloom threshold to 0.7 and turns on combined lens flares with
 * a flare threshold of 0.1 and intensity 2.
 */
using UnityEngine;

public class AMOCT07_Effects : MonoBehaviour {

	private BloomAndLensFlares _bloom;

	// Use this for initialization
	void Start ()
	{
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
	}
	
	void OnEnable ()
	{
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
		_bloom.bloomThreshhold = 0.7f;
		_bloom.lensflares = true;
		_bloom.lensflareMode = LensflareStyle34.Combined;
		_bloom.lensflareThreshhold = 0.1f; 
		_bloom.bloomIntensity = 1.0f;
		_bloom.lensflareIntensity = 2;
	}

	void OnDisable ()
	{
		
	}
}
