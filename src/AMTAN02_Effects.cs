/*
 * Gives the screen object picMaterial, seeds its offsets from the sprite's UVs, and sets the main
 * camera's bloom and lens flare values. FadeIn and FadeOut move the bloom threshold toward random
 * goals, but Update is empty, so they run only when called from elsewhere.
 */
using System;
using UnityEngine;
public class AMTAN02_Effects : MonoBehaviour
{
	public Transform _screen;
	public float _fadeSpeed = .1f;
	public float _tempGoalAlpha = .75f;
	private BloomAndLensFlares _bloom;
	private bool _fadeIn;
	public Material picMaterial;
	void Start()
	{
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
	}
	void OnEnable()
	{
		_screen.renderer.material = picMaterial;
		// Both offsets read the first UV entry of the attached tk2dSprite, so that component must
		// be present when the object is enabled.
		_screen.renderer.material.SetFloat("_OffsetX", _screen.GetComponent<tk2dSprite>().GetUvs()[0].x);
		_screen.renderer.material.SetFloat("_OffsetY", _screen.GetComponent<tk2dSprite>().GetUvs()[0].y);
		_screen.renderer.material.SetFloat("_OffsetScale",0);
		_screen.renderer.material.SetFloat("_Scale",1);
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
        _bloom.lensflareMode = LensflareStyle34.Combined;
        _bloom.bloomThreshhold = 0.7f;
        _bloom.lensflareThreshhold = 0.1f;
        _bloom.bloomIntensity = 0.5f;
        _bloom.lensflareIntensity = 1.5f;
	}
	void OnDisable()
	{
		
	}
	void Update()
	{
	}
	public void FadeIn()
	{
		if (_bloom.bloomThreshhold >= _tempGoalAlpha)
		{
			_fadeIn = false;
            _tempGoalAlpha = UnityEngine.Random.Range(0.45f, 0.5f);
		}
		else
			_bloom.bloomThreshhold += _fadeSpeed * Time.deltaTime;
	}
	public void FadeOut()
	{
		// At _fadeSpeed 0.1, moving from 0.75 down to a goal near 0.47 takes about 2.8 seconds of
		// per-frame calls.
		if (_bloom.bloomThreshhold <= _tempGoalAlpha)
		{
			_fadeIn = true;
			_tempGoalAlpha = UnityEngine.Random.Range(.55f, .6f);
		}
		else
			_bloom.bloomThreshhold -= _fadeSpeed * Time.deltaTime;
	}
}
