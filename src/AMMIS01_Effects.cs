using UnityEngine;

/// <summary>
/// Eases bloom in from 0.6 toward 0.8, and lets the first light tremble once its fade completes.
/// </summary>
public class AMMIS01_Effects : MonoBehaviour {

	private BloomAndLensFlares _bloom;
	float _val;

	public FadeObject light01;
	public FadeObject light02;

	// Use this for initialization
	void Start ()
	{
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
	}
	
	void OnEnable ()
	{
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
		_bloom.lensflares = true;
		_bloom.lensflareMode = LensflareStyle34.Anamorphic;
		_bloom.bloomThreshhold = 0.6f;
		_bloom.lensflareThreshhold = .01f; 
		_bloom.bloomIntensity = 1.0f;
		_bloom.lensflareIntensity = 2f;
		// Resetting _val restarts the ease from threshold 0.6 each time the scene is shown.
		_val = 0;
	}

	public void OnLightComplete()
	{
		// Every call adds another LightTremble component.
		light01.gameObject.AddComponent<LightTremble>()._fadeSpeed = .25f;
	}

	void OnDisable ()
	{
		
	}

	
	public void Update ()
	{
		// iTween eases _val toward 2, so the threshold tends toward 0.6 + 2/10 = 0.8.
		_val = iTween.FloatUpdate(_val, 2.0f, .05f);
		_bloom.bloomThreshhold = 0.6f + _val/10;
	}


}
