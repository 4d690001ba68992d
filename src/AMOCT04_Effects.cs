/*
 * Sets the main camera's bloom threshold to 0.8 on enable. Each frame it then swings the threshold
 * at 1 per second between a lower goal of 0.72 to 0.77 and an upper goal of 0.83 to 0.87.
 */
using UnityEngine;

public class AMOCT04_Effects : MonoBehaviour {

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
		Camera.main.GetComponent<BloomAndLensFlares>().bloomThreshhold = 0.8f;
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
			_tempGoalAlpha = Random.Range(.72f, .77f);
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
			_tempGoalAlpha = Random.Range(.83f, .87f);
		}
		else
		{
			_bloom.bloomThreshhold -= _fadeSpeed*Time.deltaTime;
		}
	}
}
