/*
 * Applies combined lens flares with intensity 1 and bloom to the main camera on enable. Each frame
 * it then drifts the bloom threshold between a lower goal of 0.55 to 0.59 and an upper goal of 0.6
 * to 0.65.
 */
using UnityEngine;

public class AMMIS02_Effects : MonoBehaviour {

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
			_tempGoalAlpha = Random.Range(.55f, .59f);
		}
		else
		{
			_bloom.bloomThreshhold += _fadeSpeed*Time.deltaTime;
		}
	}

	public void FadeOut()
	{
		// From enable, 0.5 is below the default goal 0.75, so the first frame turns to fading in;
		// reaching 0.6 to 0.65 then takes one to one and a half seconds.
		if(_bloom.bloomThreshhold <= _tempGoalAlpha)
		{
			_fadeIn = true;
			_tempGoalAlpha = Random.Range(.6f, .65f);
		}
		else
		{
			_bloom.bloomThreshhold -= _fadeSpeed*Time.deltaTime;
		}
	}


}
