/*
 * When enabled, switches the screen to picMaterial offset by its sprite's first UV coordinate, and
 * sets a high-threshold combined lens-flare preset on the main camera's Bloom.
 */
using UnityEngine;

public class AMIND08_Effects : MonoBehaviour {
	public Transform _screen;
	public Material picMaterial;
	Bloom _bloom;
	
	// Use this for initialization
	void Start () {
		_bloom = Camera.main.GetComponent<Bloom>();
	}
	
	void OnEnable () {
		_screen.renderer.material = picMaterial;
		_screen.renderer.material.SetFloat("_OffsetX", _screen.GetComponent<tk2dSprite>().GetUvs()[0].x);
		_screen.renderer.material.SetFloat("_OffsetY", _screen.GetComponent<tk2dSprite>().GetUvs()[0].y);
		_screen.renderer.material.SetFloat("_OffsetScale", 0);
		_screen.renderer.material.SetFloat("_Scale", 1);

		// _bloom is fetched here rather than relying on Start, which runs after OnEnable.
		_bloom = Camera.main.GetComponent<Bloom>();
		_bloom.lensflareMode = Bloom.LensFlareStyle.Combined;
		_bloom.bloomThreshhold = 0.75f;
		_bloom.lensflareThreshhold = 0.01f;
		_bloom.bloomIntensity = 1.0f;
		_bloom.lensflareIntensity = 2.0f;
	}
	
	void OnDisable () {
	}
}
