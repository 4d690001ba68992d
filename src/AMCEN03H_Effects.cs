/*
 * While enabled, turns on a one-iteration blur and a combined lens-flare bloom on the main camera
 * and resets the camera position. Disabling turns the blur off and forces the camera orthographic.
 * In between, Update swings the bloom threshold through FadeIn and FadeOut between random goals in
 * 0.45–0.5 and 0.55–0.6.
 */
using UnityEngine;

public class AMCEN03H_Effects : MonoBehaviour {
	
	BloomAndLensFlares _bloom;
	
	// Use this for initialization
	void Start () {
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
	}
	
	void OnEnable () {
		Camera.main.GetComponent<BlurEffect>().enabled = true;
		Camera.main.GetComponent<BlurEffect>().iterations = 1;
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
		Camera.main.orthographic = true;
		Camera.main.GetComponent<BlurEffect>().enabled = false;
	}
	
	bool _fadeIn = false;
	public float _fadeSpeed = 0.05f;
	public float _tempGoalAlpha = 0.75f;
	
	void Update () {
		// From the preset 0.5 against the initial goal 0.75, the first FadeOut call flips to
		// rising, so the threshold climbs at 0.05 per second toward 0.55–0.6, taking one to two
		// seconds.
		if (_fadeIn)
			FadeIn();
		else
			FadeOut();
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
			_tempGoalAlpha = Random.Range(0.55f,0.6f);
		}else{
			_bloom.bloomThreshhold -= _fadeSpeed*Time.deltaTime;
		}
	}
}
