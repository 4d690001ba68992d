/*
 * Applies anamorphic lens flares and bloom to the main camera on enable. Each frame it then swings
 * the bloom threshold quickly, at 1 per second, between a wide lower goal of 0.02 to 0.25 and an
 * upper goal of 0.3 to 0.35.
 */
using UnityEngine;

public class AMOCT01N_Effects : MonoBehaviour {

	private BloomAndLensFlares _bloom;
	public GameObject _particelle;
	private bool _fadeIn;
	public float _fadeSpeed = 1f;
	public GameObject rainTemplate;
	public float _tempGoalAlpha = .75f;

	// Use this for initialization
	void Start ()
	{
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
	}

	void OnEnable ()
	{
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
		_bloom.bloomThreshhold = 0.3f;
		_bloom.lensflares = true;
		_bloom.lensflareMode = LensflareStyle34.Anamorphic;
		_bloom.lensflareThreshhold = 0.3f; 
		_bloom.bloomIntensity = 1.0f;
		_bloom.lensflareIntensity = 1;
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
			// At 1 per second, a drop from 0.33 to a goal of 0.1 takes about 0.23 seconds, so each
			// swing lasts only a fraction of a second.
			_tempGoalAlpha = Random.Range(.02f, .25f);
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
			_tempGoalAlpha = Random.Range(.3f, .35f);
		}
		else
		{
			_bloom.bloomThreshhold -= _fadeSpeed*Time.deltaTime;
		}
	}
}
