/*
 * Applies a fixed combined lens-flare bloom preset, with threshold 0.4 and flare threshold 0.2, to
 * the main camera each time the object is enabled.
 */
using UnityEngine;

public class AMIND04_Effects : MonoBehaviour {
	BloomAndLensFlares _bloom;
	
	// Use this for initialization
	void Start () {
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
	}
	
	void OnEnable () {
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
		_bloom.lensflares = true;
		_bloom.lensflareMode = LensflareStyle34.Combined;
		_bloom.bloomThreshhold = 0.4f;
		_bloom.lensflareThreshhold = 0.2f;
		_bloom.bloomIntensity = 1.0f;
		_bloom.lensflareIntensity = 1.0f;
	}
	
	void OnDisable () {
	}
}
