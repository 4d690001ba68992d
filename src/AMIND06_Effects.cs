/*
 * Applies a fixed anamorphic lens-flare preset at threshold 0.65 to the main camera's Bloom
 * component each time the object is enabled.
 */
using UnityEngine;

public class AMIND06_Effects : MonoBehaviour {
	Bloom _bloom;
	
	// Use this for initialization
	void Start () {
		_bloom = Camera.main.GetComponent<Bloom>();
	}
	
	void OnEnable () {
		_bloom = Camera.main.GetComponent<Bloom>();
		_bloom.lensflareMode = Bloom.LensFlareStyle.Anamorphic;
		_bloom.bloomThreshhold = 0.65f;
		_bloom.lensflareThreshhold = 0.1f;
		_bloom.bloomIntensity = 1.0f;
		_bloom.lensflareIntensity = 2.0f;
	}
	
	void OnDisable () {
	}
}
