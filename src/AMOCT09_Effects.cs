/*
 * Sets the main camera's bloom threshold to 0.7 on enable. Each frame it then swings the threshold
 * at 1 per second between a lower goal of 0.67 to 0.7 and an upper goal of 0.75 to 0.78.
 */
using UnityEngine;

public class AMOCT09_Effects : MonoBehaviour {

	private BloomAndLensFlares _bloom;
	public GameObject _particelle;
	private bool _fadeIn;
	public float _fadeSpeed = 1f;
	public GameObject rainTemplate;
	public float _tempGoalAlpha = .75f;

	// Use this for initialization
	void Start ()
	{
		// Update uses this reference, which Start assigns before the first Update runs.
		_bloom = Camera.main.GetComponent<BloomAndLensFlares>();
	}
	
	void OnEnable ()
	{
		Camera.main.GetComponent<BloomAndLensFlares>().bloomThreshhold = 0.7f;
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
			_tempGoalAlpha = Random.Range(.67f, .7f);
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
			_tempGoalAlpha = Random.Range(.75f, .78f);
		}
		else
		{
			_bloom.bloomThreshhold -= _fadeSpeed*Time.deltaTime;
		}
	}
}
