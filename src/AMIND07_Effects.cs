/*
 * When enabled, puts picMaterial on the screen, feeds it the sprite's first UV as its offset with
 * scale 1 and no offset scaling, and applies an anamorphic bloom preset. Update then swings the
 * bloom threshold between random goals at 0.1 per second, twice the rate of the 0.05 presets.
 */
using UnityEngine;

public class AMIND07_Effects : MonoBehaviour {
	public Transform _screen;
	public Material picMaterial;
	Bloom _bloom;
	
	// Use this for initialization
	void Start () {
		_bloom = Camera.main.GetComponent<Bloom>();
	}
	
	void OnEnable () {
		_screen.renderer.material = picMaterial;
		// x and y of the sprite's first UV coordinate become the material's offset pair.
		_screen.renderer.material.SetFloat("_OffsetX", _screen.GetComponent<tk2dSprite>().GetUvs()[0].x);
		_screen.renderer.material.SetFloat("_OffsetY", _screen.GetComponent<tk2dSprite>().GetUvs()[0].y);
		_screen.renderer.material.SetFloat("_OffsetScale", 0);
		_screen.renderer.material.SetFloat("_Scale", 1);

		_bloom = Camera.main.GetComponent<Bloom>();
		_bloom.lensflareMode = Bloom.LensFlareStyle.Anamorphic;
		_bloom.bloomThreshhold = 0.5f;
		_bloom.lensflareThreshhold = 0.1f;
		_bloom.bloomIntensity = 1.0f;
		_bloom.lensflareIntensity = 1.5f; 
	}
	
	void OnDisable () {
	}
	
	
	bool _fadeIn = false;
	public float _fadeSpeed = 0.1f;
	public float _tempGoalAlpha = 0.75f;
	
	void Update () {
		// From 0.5 against the initial goal 0.75, the first call flips to rising toward 0.55–0.6,
		// which takes under a second at 0.1 per second; later falls aim for 0.45–0.5.
		if (_fadeIn)
			FadeIn();
		else
			FadeOut();
	}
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
