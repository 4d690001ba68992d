/*
 * On enable, switches the material shader of each listed sprite to spriteShader and applies
 * combined lens flares and bloom to the main camera. On disable, it turns lens flares off again.
 */
using UnityEngine;
using System.Collections.Generic;

public class AMOCT08_Effects : MonoBehaviour {

	private BloomAndLensFlares _bloom;

	public List<GameObject> SpritesForShaders;
	public Shader spriteShader;

	// Use this for initialization
	void Start ()
	{
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
	}
	
	void OnEnable ()
	{
		foreach(GameObject sprite in SpritesForShaders)
		{
			sprite.renderer.material.shader = spriteShader;
		}

		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
		_bloom.bloomThreshhold = 0.6f;
		_bloom.lensflares = true;
		_bloom.lensflareMode = LensflareStyle34.Combined;
		_bloom.lensflareThreshhold = 0.1f; 
		_bloom.bloomIntensity = 1.0f;
		_bloom.lensflareIntensity = 1.15f;
	}

	void OnDisable ()
	{
		// Uses the _bloom reference assigned in OnEnable.
		_bloom.lensflares = false;
	}
}
