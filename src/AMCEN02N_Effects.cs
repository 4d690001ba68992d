/*
 * Sets a combined lens-flare bloom preset on the main camera when enabled, then each frame Update
 * drifts the bloom threshold up or down between random goals. _fadeIn picks the direction and
 * _tempGoalAlpha holds the current goal; reaching a goal flips the direction and draws the next
 * one.
 */
using UnityEngine;

public class AMCEN02N_Effects : MonoBehaviour {
	BloomAndLensFlares _bloom;
	
	// Use this for initialization
	void Start () {
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
	}
	
	void OnEnable () {
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
		_bloom.lensflares = true;
		_bloom.lensflareMode = LensflareStyle34.Combined;
		_bloom.bloomThreshhold = 0.6f;
		_bloom.lensflareThreshhold = 0.01f;
		_bloom.bloomIntensity = 1.0f;
		_bloom.lensflareIntensity = 2.0f;
	}
	
	void OnDisable () {
	}
	
	bool _fadeIn = false;
	public float _fadeSpeed = 0.05f;
	public float _tempGoalAlpha = 0.75f;
	
	void Update () {
		// Starting at 0.6 with goal 0.75, the first FadeOut call flips straight to rising toward
		// 0.73–0.8, about 3 seconds at 0.05 per second, then the threshold falls back toward
		// 0.67–0.72.
		if (_fadeIn)
			FadeIn();
		else
			FadeOut();
	}

	public void FadeIn(){
		if (_bloom.bloomThreshhold >= _tempGoalAlpha){
			_fadeIn = false;
			_tempGoalAlpha = Random.Range(0.67f,0.72f);
		}else{
			_bloom.bloomThreshhold += _fadeSpeed*Time.deltaTime;
		}
	}

	public void FadeOut(){
		if (_bloom.bloomThreshhold <= _tempGoalAlpha){
			_fadeIn = true;
			_tempGoalAlpha = Random.Range(0.73f,0.8f);
		}else{
			_bloom.bloomThreshhold -= _fadeSpeed*Time.deltaTime;
		}
	}
}
