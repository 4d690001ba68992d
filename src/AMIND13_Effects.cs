/*
 * Applies a combined lens-flare and bloom setup to the main camera when enabled. FadeIn and
 * FadeOut step the bloom threshold toward random goals and swap direction on arrival, but Update
 * calls neither of them.
 */
using UnityEngine;

public class AMIND13_Effects : MonoBehaviour {

	private BloomAndLensFlares _bloom;
	private bool _fadeIn;
	public float _fadeSpeed = 0.1f;
	public float _tempGoalAlpha = .75f;

	// Use this for initialization
	void Start ()
	{
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
	}
	
	void OnEnable ()
	{
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
		_bloom.lensflares = true;
		_bloom.lensflareMode = LensflareStyle34.Combined;
		_bloom.bloomThreshhold = 0.5f;
		_bloom.lensflareThreshhold = .1f; 
		_bloom.bloomIntensity = 1.0f;
		_bloom.lensflareIntensity = 2f;
		
	}

	void OnDisable ()
	{
		
	}

	
	void Update ()
	{
	}

	public void FadeIn()
	{
		if(_bloom.bloomThreshhold >= _tempGoalAlpha)
		{
			_fadeIn = false;
			_tempGoalAlpha = Random.Range(.45f, .5f);
		}
		else
		{
			// The step is _fadeSpeed times the frame time, so the rate is per second only when
			// called once per frame.
			_bloom.bloomThreshhold += _fadeSpeed*Time.deltaTime;
		}
	}

	public void FadeOut()
	{
		if(_bloom.bloomThreshhold <= _tempGoalAlpha)
		{
			_fadeIn = true;
			_tempGoalAlpha = Random.Range(.51f, .55f);
		}
		else
		{
			_bloom.bloomThreshhold -= _fadeSpeed*Time.deltaTime;
		}
	}
}
