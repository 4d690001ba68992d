/*
 * Applies a fixed anamorphic lens-flare bloom preset to the main camera each time the object is
 * enabled, and moves the camera back to (0, 1, -10) when disabled.
 */
using UnityEngine;

public class AMCEN01N_Effects : MonoBehaviour {
	BloomAndLensFlares _bloom;
	
	// Use this for initialization
	void Start () {
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
	}
	
	void OnEnable () {
		// OnEnable runs before Start, so the component is fetched here as well.
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
		_bloom.lensflares = true;
		_bloom.lensflareMode = LensflareStyle34.Anamorphic;
		_bloom.bloomThreshhold = 0.6f;
		_bloom.lensflareThreshhold = 0.01f;
		_bloom.bloomIntensity = 1.0f;
		_bloom.lensflareIntensity = 2.0f;
	}
	
	void OnDisable () {
		Camera.main.transform.position = new Vector3(0, 1.0f, -10.0f);
	}
}
