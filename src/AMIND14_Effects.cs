/*
 * Applies combined lens flares and bloom to the main camera on enable. Each frame it then moves
 * the bloom threshold slowly, at 0.05 per second, between a lower goal of 0.65 to 0.7 and an upper
 * goal of 0.71 to 0.75.
 */
using UnityEngine;

public class AMIND14_Effects : MonoBehaviour {

	private BloomAndLensFlares _bloom;
	private bool _fadeIn;
	public float _fadeSpeed = 0.05f;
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
		_bloom.bloomThreshhold = 0.7f;
		_bloom.lensflareThreshhold = .1f; 
		_bloom.bloomIntensity = 1.0f;
		_bloom.lensflareIntensity = 2f;
		
	}

	void OnDisable ()
	{
		
	}

	
	void Update ()
	{
		if(_fadeIn)
		{
			FadeIn();
		}
		else
		{
			FadeOut();
		}
	}

	public void FadeIn()
	{
		if(_bloom.bloomThreshhold >= _tempGoalAlpha)
		{
			_fadeIn = false;
			_tempGoalAlpha = Random.Range(.65f, .7f);
		}
		else
		{
			// At 0.05 per second, rising from 0.7 to a goal of 0.73 takes about 0.6 seconds.
			_bloom.bloomThreshhold += _fadeSpeed*Time.deltaTime;
		}
	}

	public void FadeOut()
	{
		if(_bloom.bloomThreshhold <= _tempGoalAlpha)
		{
			_fadeIn = true;
			_tempGoalAlpha = Random.Range(.71f, .75f);
		}
		else
		{
			_bloom.bloomThreshhold -= _fadeSpeed*Time.deltaTime;
		}
	}
}
