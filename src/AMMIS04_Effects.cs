/*
 * Applies anamorphic lens flares and a softer bloom, with intensity 0.5, to the main camera on
 * enable. Each frame it then drifts a low bloom threshold between a lower goal of 0.25 to 0.3 and
 * an upper goal of 0.31 to 0.4.
 */
using UnityEngine;

public class AMMIS04_Effects : MonoBehaviour {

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
		_bloom.lensflareMode = LensflareStyle34.Anamorphic;
		_bloom.bloomThreshhold = 0.3f;
		_bloom.lensflareThreshhold = .3f; 
		_bloom.bloomIntensity = 0.5f;
		_bloom.lensflareIntensity = 1f;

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
			_tempGoalAlpha = Random.Range(.25f, .3f);
		}
		else
		{
			// At 0.1 per second and 60 frames per second, each frame adds about 0.0017, so a rise
			// from 0.27 to 0.35 takes about 0.8 seconds.
			_bloom.bloomThreshhold += _fadeSpeed*Time.deltaTime;
		}
	}

	public void FadeOut()
	{
		if(_bloom.bloomThreshhold <= _tempGoalAlpha)
		{
			_fadeIn = true;
			_tempGoalAlpha = Random.Range(.31f, .4f);
		}
		else
		{
			_bloom.bloomThreshhold -= _fadeSpeed*Time.deltaTime;
		}
	}


}
