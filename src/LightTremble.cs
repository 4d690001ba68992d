/*
 * Makes a sprite flicker by ramping its alpha up and down between randomly chosen targets, and
 * nudges it back and forth along x around its starting position. Each frame Update runs one alpha
 * phase, FadeIn or FadeOut as chosen by _fadeIn. When a phase reaches its target, it flips _fadeIn
 * and draws the next target from the opposite range.
 */
using UnityEngine;
using System;

public class LightTremble : MonoBehaviour
{
	FadeObject _fade;

	bool	_fadeIn;
	Color	_tempColor;
	public float _fadeSpeed = 1.0f;
	public float _tempGoalAlpha = 0.75f;

	public float LowRangeMin = 0.65f;
	public float LowRangeMax = 0.85f;
	public float HighRangeMin = 0.87f;
	public float HighRangeMax = 1.0f;


	Vector3 _startPos;
	Vector3 _tempPos;
	bool _moveDx;
	GameObject _zucca;


	public bool _muovi = true;

	// Use this for initialization
	void Start ()
	{
		_fade = gameObject.AddComponent<FadeObject>();
		_tempColor =  gameObject.GetComponent<tk2dSprite> ().color;
		_startPos = gameObject.transform.position;
		_zucca = transform.parent.gameObject; 
	}
	
	public void AccendiZucca(bool accendi)
	{
		gameObject.renderer.enabled = accendi;
	}

	// Update is called once per frame
	void Update ()
	{
		// _fadeIn starts false, so the first phase fades down toward the initial _tempGoalAlpha of
		// 0.75.
		if (_fadeIn)
		{
			FadeIn ();
		} 
		else
		{
			FadeOut ();
		}

		if(_muovi)
		{
			MoveLight();
		}


	}

	public void MoveLight()
	{
		// Steps are a fixed 0.0001 per frame, not scaled by deltaTime, so x sweeps about ten
		// frames each way within startPos.x ± 0.001. _moveDx starts false, so the first sweep goes
		// left.
		if(_moveDx)
		{
			if(gameObject.transform.position.x < (_startPos.x + 0.001f) )
			{
				_tempPos = gameObject.transform.position;
				
				_tempPos.x += 0.0001f ;
				
				gameObject.transform.position = _tempPos;
			}
			else
				_moveDx = false;
		}
		else
		{
			if(gameObject.transform.position.x > (_startPos.x - 0.001f) )
			{
				_tempPos = gameObject.transform.position;
				
				_tempPos.x -= 0.0001f;
				
				gameObject.transform.position = _tempPos;
			}
			else
				_moveDx = true;
		}
	}

	public void FadeIn()
	{
		if (_tempColor.a >= _tempGoalAlpha)
		{
			_fadeIn = false;
			_tempGoalAlpha = UnityEngine.Random.Range( LowRangeMin , LowRangeMax );
		}
		else
		{
			_tempColor = gameObject.GetComponent<tk2dSprite> ().color;
			_tempColor.a += _fadeSpeed * Time.deltaTime;
			gameObject.GetComponent<tk2dSprite> ().color = _tempColor;
		}
	}
	public void FadeOut()
	{	
		if (_tempColor.a <= _tempGoalAlpha)
		{
			_fadeIn = true;
			_tempGoalAlpha = UnityEngine.Random.Range( HighRangeMin , HighRangeMax );
		}
		else
		{
			_tempColor = gameObject.GetComponent<tk2dSprite> ().color;
			_tempColor.a -= _fadeSpeed * Time.deltaTime;
			gameObject.GetComponent<tk2dSprite> ().color = _tempColor;
		}
	}

}
