/*
 * Sets a combined bloom preset with a 0.3 flare threshold when enabled. FadeIn and FadeOut each
 * advance the threshold one frame's step at 0.1 per second toward _tempGoalAlpha, then reverse and
 * draw the next goal once it is reached.
 */
using UnityEngine;

public class AMIND09_Effects : MonoBehaviour {
	Bloom _bloom;
	
	// Use this for initialization
	void Start () {
		_bloom = Camera.main.GetComponent<Bloom>();
	}
	
	void OnEnable () {
		_bloom = Camera.main.GetComponent<Bloom>();
		_bloom.lensflareMode = Bloom.LensFlareStyle.Combined;
		_bloom.bloomThreshhold = 0.5f;
		_bloom.lensflareThreshhold = 0.3f;
		_bloom.bloomIntensity = 0.5f;
		_bloom.lensflareIntensity = 2.0f;
		
	}
	
	void OnDisable () {
	}
	
	bool _fadeIn = false;
	public float _fadeSpeed = 0.1f;
	public float _tempGoalAlpha = 0.75f;
	
	void Update () {
	}

	public void FadeIn(){
		// Rising goals come from 0.55–0.6 and falling goals from 0.45–0.5, so the threshold
		// settles into a band around 0.5.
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
