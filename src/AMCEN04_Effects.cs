/*
 * Sets a combined lens-flare bloom preset on the main camera when enabled. FadeIn and FadeOut are
 * public per-frame steps that move the threshold at _fadeSpeed per second, alternating between
 * random goals in 0.45–0.5 and 0.6–0.65.
 */
using UnityEngine;

public class AMCEN04_Effects : MonoBehaviour {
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
		_bloom.lensflareThreshhold = 0.1f;
		_bloom.bloomIntensity = 1.0f;
		_bloom.lensflareIntensity = 1.0f;
	}
	
	void OnDisable () {
	}

	bool _fadeIn = false;
	public float _fadeSpeed = 0.05f;
	/// <summary>
	/// This is the initial goal. With the preset at 0.6, a first FadeOut call flips straight to
	/// rising.
	/// </summary>
	public float _tempGoalAlpha = 0.75f;
	
	void Update () {
	}
	
	public void FadeIn(){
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
			_tempGoalAlpha = Random.Range(0.6f,0.65f);
		}else{
			_bloom.bloomThreshhold -= _fadeSpeed*Time.deltaTime;
		}
	}
}
