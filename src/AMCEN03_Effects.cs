/*
 * Applies a combined lens-flare bloom preset and a fixed camera position when enabled. Each frame,
 * Update then moves the bloom threshold toward _tempGoalAlpha at _fadeSpeed per second, turning
 * back and drawing a new random goal each time one is reached.
 */
using UnityEngine;

public class AMCEN03_Effects : MonoBehaviour {
	BloomAndLensFlares _bloom;
	
	// Use this for initialization
	void Start () {
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
	}
	
	void OnEnable () {
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
		_bloom.lensflares = true;
		_bloom.lensflareMode = LensflareStyle34.Combined;
		_bloom.bloomThreshhold = 0.5f;
		_bloom.lensflareThreshhold = 0.1f;
		_bloom.bloomIntensity = 1.0f;
		_bloom.lensflareIntensity = 2.0f;
		Camera.main.transform.position = new Vector3(0, 1.0f, -10.0f);
	}
	
	void OnDisable () {
	}
	
	bool _fadeIn = false;
	public float _fadeSpeed = 0.05f;
	public float _tempGoalAlpha = 0.75f;
	
	void Update () {
		if (_fadeIn)
			FadeIn();
		else
			FadeOut();
	}

	public void FadeIn(){
		// The threshold can pass the goal by up to one frame's step before this check turns it
		// around.
		if (_bloom.bloomThreshhold >= _tempGoalAlpha){
			_fadeIn = false;
			_tempGoalAlpha = Random.Range(0.45f,0.5f);
		}else{
			_bloom.bloomThreshhold += _fadeSpeed*Time.deltaTime;
		}
	}

	public void FadeOut(){
		if (_bloom.bloomThreshhold <= _tempGoalAlpha){
			_fadeIn = true;
			_tempGoalAlpha = Random.Range(0.55f,0.6f);
		}else{
			_bloom.bloomThreshhold -= _fadeSpeed*Time.deltaTime;
		}
	}
	
}
