/*
 * Applies combined lens flares and bloom to the main camera on enable. Each frame it then swings
 * the bloom threshold at 1 per second between a lower goal of 0.25 to 0.27 and an upper goal of
 * 0.3 to 0.32.
 */
using UnityEngine;

public class AMOCT05N_Effects : MonoBehaviour {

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
		_bloom.lensflareMode = LensflareStyle34.Combined;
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
			_tempGoalAlpha = Random.Range(.25f, .27f);
		}
		else
		{
			// At 1 per second, the gap of about 0.05 between the goals is crossed in roughly 0.05
			// seconds, only a few frames at 60 frames per second.
			_bloom.bloomThreshhold += _fadeSpeed*Time.deltaTime;
		}
	}

	public void FadeOut()
	{
		if(_bloom.bloomThreshhold <= _tempGoalAlpha)
		{
			_fadeIn = true;
			_tempGoalAlpha = Random.Range(.3f, .32f);
		}
		else
		{
			_bloom.bloomThreshhold -= _fadeSpeed*Time.deltaTime;
		}
	}
}
