/*
 * Drives the main camera's bloom threshold up and down each frame between randomly picked goals,
 * after OnEnable sets the lens flare and bloom values; setting stop freezes it.
 */
using System;
using UnityEngine;
public class AMOCT10_Effects : MonoBehaviour
{
	private BloomAndLensFlares _bloom;
	public GameObject _particelle;
	public float _fadeSpeed = 1;
	private bool _fadeIn;
	public float _tempGoalAlpha = .75f;
	public GameObject rainTemplate;
	public bool stop = false;
	void Start()
	{
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
	}
	void OnEnable()
	{
		// OnEnable runs before Start on first activation, so the camera lookup is repeated here to
		// have _bloom ready before configuring it.
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
		_bloom.lensflares = true;
        _bloom.lensflareMode = LensflareStyle34.Combined;
        _bloom.bloomThreshhold = 0.8f;
        _bloom.lensflareThreshhold = 0.1f;
        _bloom.bloomIntensity = 1;
        _bloom.lensflareIntensity = 2.0f;
	}
	void OnDisable()
	{
	}
	void Update()
	{
		if (stop)
			return;
		if (_fadeIn)
			FadeIn();
		else
			FadeOut();
	}
	public void FadeIn()
	{
		if (_bloom.bloomThreshhold >= _tempGoalAlpha)
		{
			_fadeIn = false;
			_tempGoalAlpha = UnityEngine.Random.Range(.69f, .7f);
		}
		else
			_bloom.bloomThreshhold += _fadeSpeed * Time.deltaTime;
	}
	public void FadeOut()
	{
		// The threshold starts at 0.8 with goal 0.75, so the first frames lower it by _fadeSpeed
		// per second until the goal switches.
		if (_bloom.bloomThreshhold <= _tempGoalAlpha)
		{
			_fadeIn = true;
			_tempGoalAlpha = UnityEngine.Random.Range(0.75f, 0.76f);
		}
		else
			_bloom.bloomThreshhold -= _fadeSpeed * Time.deltaTime;
	}
}
