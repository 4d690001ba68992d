/*
 * Applies a combined lens-flare and bloom setup to the main camera on enable. Update then keeps
 * the bloom threshold swinging between a random upper goal and a random lower goal at a fixed rate
 * per second.
 */
using UnityEngine;

public class AMIND11_Effects : MonoBehaviour {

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
		_bloom.lensflareThreshhold = 0.01f; 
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
		// Example from enable: 0.7 is below the default goal 0.75, so the first FadeOut turns to
		// fading in toward a goal of 0.71 to 0.73.
		if(_bloom.bloomThreshhold >= _tempGoalAlpha)
		{
			_fadeIn = false;
			_tempGoalAlpha = Random.Range(.67f, .7f);
		}
		else
		{
			_bloom.bloomThreshhold += _fadeSpeed*Time.deltaTime;
		}
	}

	public void FadeOut()
	{
		if(_bloom.bloomThreshhold <= _tempGoalAlpha)
		{
			_fadeIn = true;
			_tempGoalAlpha = Random.Range(.71f, .73f);
		}
		else
		{
			_bloom.bloomThreshhold -= _fadeSpeed*Time.deltaTime;
		}
	}
}
