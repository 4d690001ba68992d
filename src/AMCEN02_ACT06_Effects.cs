/*
 * On enable, puts picMaterial on the assigned screen, seeds its offset from the tk2dSprite's first
 * UV with scale 1 and zero offset scaling, and applies a combined lens-flare bloom preset. FadeIn
 * and FadeOut are public steps: each call moves the bloom threshold by _fadeSpeed times the frame
 * time toward _tempGoalAlpha, and on reaching it reverses and draws the next random goal.
 */
using UnityEngine;

public class AMCEN02_ACT06_Effects : MonoBehaviour {
	BloomAndLensFlares _bloom;
	public Transform _screen;
	public Material picMaterial;
	
	// Use this for initialization
	void Start () {
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
	}
	
	void OnEnable () {
		_screen.renderer.material = picMaterial;
		// GetUvs()[0] is the sprite's first UV coordinate; its x and y become the material's
		// offsets.
		_screen.renderer.material.SetFloat("_OffsetX", _screen.GetComponent<tk2dSprite>().GetUvs()[0].x);
		_screen.renderer.material.SetFloat("_OffsetY", _screen.GetComponent<tk2dSprite>().GetUvs()[0].y);
		_screen.renderer.material.SetFloat("_OffsetScale", 0);
		_screen.renderer.material.SetFloat("_Scale", 1);

		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
		_bloom.lensflareMode = LensflareStyle34.Combined;
		_bloom.bloomThreshhold = 0.7f;
		_bloom.lensflareThreshhold = 0.1f;
		_bloom.bloomIntensity = 0.5f;
		_bloom.lensflareIntensity = 1.5f; 
	}
	
	void OnDisable () {
	}
	

	bool _fadeIn = false;
	public float _fadeSpeed = 0.1f;
	public float _tempGoalAlpha = 0.75f;
	
	void Update () {
	}
	/// <summary>
	/// After a rise completes, the next fall aims for 0.45–0.5, and the rise after that for
	/// 0.55–0.6.
	/// </summary>
	public void FadeIn(){
		if (_bloom.bloomThreshhold >= _tempGoalAlpha){
			_fadeIn = false;
			_tempGoalAlpha = Random.Range(0.45f,0.5f);
		}else{
			_bloom.bloomThreshhold += _fadeSpeed*Time.deltaTime;
		}
	}

	public void FadeOut(){
		if (_bloom.bloomThreshhold <= _tempGoalAlpha){
			_fadeIn = true;
			_tempGoalAlpha = Random.Range(0.55f,0.6f);
		}else{
			_bloom.bloomThreshhold -= _fadeSpeed*Time.deltaTime;
		}
	}
}
