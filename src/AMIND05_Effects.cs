/*
 * Gives six light sprites a shared shader on wake, and each time the object is enabled applies a
 * combined lens-flare preset to the main camera's Bloom component. FadeIn and FadeOut, called once
 * per frame, swing the bloom threshold between random goals in 0.55–0.59 and 0.6–0.65 at
 * _fadeSpeed per second.
 */
using UnityEngine;

public class AMIND05_Effects : MonoBehaviour {
	public GameObject light01;
	public GameObject light02;
	public GameObject light03;
	public GameObject light04;
	public GameObject light05;
	public GameObject lightBg;
	public Shader spriteShader;
	
	Bloom _bloom;
	
	/// <summary>
	/// Awake runs before OnEnable, so the lights already carry spriteShader when the preset first
	/// applies. Reading renderer.material gives each light its own material instance.
	/// </summary>
	void Awake(){
		light01.renderer.material.shader = spriteShader;
		light02.renderer.material.shader = spriteShader;
		light03.renderer.material.shader = spriteShader;
		light04.renderer.material.shader = spriteShader;
		light05.renderer.material.shader = spriteShader;
		lightBg.renderer.material.shader = spriteShader;
	}
	
	// Use this for initialization
	void Start () {
		_bloom = Camera.main.GetComponent<Bloom>();
	}
	
	void OnEnable () {
		_bloom = Camera.main.GetComponent<Bloom>();
		// This uses the Bloom component and its nested LensFlareStyle enum rather than
		// BloomAndLensFlares.
		_bloom.lensflareMode = Bloom.LensFlareStyle.Combined;
		_bloom.bloomThreshhold = 0.5f;
		_bloom.lensflareThreshhold = 0.01f;
		_bloom.bloomIntensity = 1.0f;
		_bloom.lensflareIntensity = 1.5f;
	}
	
	void OnDisable () {
	}
	
	bool _fadeIn = false;
	public float _fadeSpeed = 0.05f;
	public float _tempGoalAlpha = 0.75f;

	public void FadeIn(){
		if (_bloom.bloomThreshhold >= _tempGoalAlpha){
			_fadeIn = false;
			_tempGoalAlpha = Random.Range(0.55f,0.59f);
		}else{
			_bloom.bloomThreshhold += _fadeSpeed*Time.deltaTime;
		}
	}
	
	public void FadeOut(){
		if (_bloom.bloomThreshhold <= _tempGoalAlpha){
			_fadeIn = true;
			_tempGoalAlpha = Random.Range(0.6f,0.65f);
		}else{
			_bloom.bloomThreshhold -= _fadeSpeed*Time.deltaTime;
		}
	}
}
