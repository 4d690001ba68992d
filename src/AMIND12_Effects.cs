/*
 * Assigns impronteMat to every renderer in ListaImpronte at start and sets anamorphic lens flares
 * and bloom on the main camera when enabled. Each frame the bloom threshold then drifts between a
 * lower goal of 0.5 to 0.6 and an upper goal of 0.61 to 0.7.
 */
using UnityEngine;
using System.Collections.Generic;

public class AMIND12_Effects : MonoBehaviour {

	private BloomAndLensFlares _bloom;
	private bool _fadeIn;
	public float _fadeSpeed = 0.1f;
	public float _tempGoalAlpha = .75f;

	public List<Renderer> ListaImpronte;
	public Material impronteMat;

	// Use this for initialization
	void Start ()
	{
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();


		// Runs once, in Start, so renderers added to the list later keep their own material.
		foreach(Renderer r in ListaImpronte)
		{
			r.material = impronteMat;
		}
	}
	
	void OnEnable ()
	{
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
		_bloom.lensflares = true;
		_bloom.lensflareMode = LensflareStyle34.Anamorphic;
		_bloom.bloomThreshhold = 0.6f;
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
			_tempGoalAlpha = Random.Range(.5f, .6f);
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
			_tempGoalAlpha = Random.Range(.61f, .7f);
		}
		else
		{
			_bloom.bloomThreshhold -= _fadeSpeed*Time.deltaTime;
		}
	}
}
