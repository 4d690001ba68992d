/*
 * Applies a combined lens-flare bloom preset at threshold 0.3 when enabled. Update then drifts the
 * threshold between random goals through FadeIn and FadeOut.
 */
using UnityEngine;

public class AMIND02_Effects : MonoBehaviour {
	BloomAndLensFlares _bloom;
	
	// Use this for initialization
	void Start () {
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
	}
	
	void OnEnable () {
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
		_bloom.lensflares = true;
		_bloom.lensflareMode = LensflareStyle34.Combined;
		_bloom.bloomThreshhold = 0.3f;
		_bloom.lensflareThreshhold = 0.1f;
		_bloom.bloomIntensity = 1.0f;
		_bloom.lensflareIntensity = 2.0f;
	}
	
	void OnDisable () {
	}
	
	
	/// <summary>
	/// Because this starts true, the first climb runs from 0.3 all the way to the initial goal
	/// 0.75, about 9 seconds at 0.05 per second, before the narrow 0.27–0.35 swing begins.
	/// </summary>
	bool _fadeIn = true;
	public float _fadeSpeed = 0.05f;
	public float _tempGoalAlpha = 0.75f;
	
	void Update () {
		if (_fadeIn)
			FadeIn();
		else
			FadeOut();
	}
	
	public void FadeIn(){
		if (_bloom.bloomThreshhold >= _tempGoalAlpha){
			_fadeIn = false;
			_tempGoalAlpha = Random.Range(0.27f,0.3f);
		}else{
			_bloom.bloomThreshhold += _fadeSpeed*Time.deltaTime;
		}
	}
	
	public void FadeOut(){
		if (_bloom.bloomThreshhold <= _tempGoalAlpha){
			_fadeIn = true;
			_tempGoalAlpha = Random.Range(0.32f,0.35f);
		}else{
			_bloom.bloomThreshhold -= _fadeSpeed*Time.deltaTime;
		}
	}
}
