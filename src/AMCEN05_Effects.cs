/*
 * While enabled, applies a softer combined bloom preset and turns on the camera's DepthOfField34
 * effect, which OnDisable switches off again. FadeIn and FadeOut are per-frame steps that drift
 * the bloom threshold between random goals in 0.45–0.5 and 0.6–0.65.
 */
using UnityEngine;

public class AMCEN05_Effects : MonoBehaviour {
	BloomAndLensFlares _bloom;
	
	// Use this for initialization
	void Start () {
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
	}
	
	void OnEnable () {
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
		_bloom.lensflares = true;
		_bloom.lensflareMode = LensflareStyle34.Combined;
		_bloom.bloomThreshhold = 0.7f;
		_bloom.lensflareThreshhold = 0.1f;
		_bloom.bloomIntensity = 0.5f;
		_bloom.lensflareIntensity = 1.0f;
		Camera.main.GetComponent<DepthOfField34>().enabled = true;
	}
	
	void OnDisable () {
		Camera.main.GetComponent<DepthOfField34>().enabled = false;
	}
	
	bool _fadeIn = false;
	public float _fadeSpeed = 0.05f;
	public float _tempGoalAlpha = 0.75f;
	
	void Update () {
	}
	
	/// <summary>
	/// Each call adds or subtracts _fadeSpeed times the frame time, so at 0.05 a move from 0.5 to
	/// 0.6 takes about 2 seconds.
	/// </summary>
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
