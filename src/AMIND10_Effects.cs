/*
 * Sets the main camera's bloom and lens-flare settings when enabled, then each frame moves the
 * bloom threshold up or down toward a randomly picked goal. It turns around whenever the goal is
 * reached, so the glow keeps wavering at a rate set by _fadeSpeed per second.
 */
using UnityEngine;

public class AMIND10_Effects : MonoBehaviour {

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
		// OnEnable runs before Start on first activation, so the camera component is fetched here
		// too.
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
			_tempGoalAlpha = Random.Range(.45f, .5f);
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
			_tempGoalAlpha = Random.Range(.51f, .5f);
		}
		else
		{
			_bloom.bloomThreshhold -= _fadeSpeed*Time.deltaTime;
		}
	}

}
