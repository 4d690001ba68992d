/*
 * Makes this object's lens flare flicker and sway. Each frame Update steps brightness toward a
 * random target and, when _muovi is set, nudges the object sideways within a small range around
 * its start.
 */
using UnityEngine;

public class LensTremble : MonoBehaviour {
	
	public float _fadeSpeed = 1;
	
	public float _tempGoalAlpha = 0.75f;
	
	private LensFlare _fade;
	private bool _fadeIn;
	public float LowRangeMin	= 0.65f;
	public float LowRangeMax	= 0.85f;
	public float HighRangeMin	= 0.87f;
	public float HighRangeMax	= 1.0f;
	
	public bool _muovi = true;
	private Vector3 _startPos;
	private Vector3 _tempPos;
	private bool _moveDx;
	public float moveRange = 0.001f;
	public float moveSpeed = 0.0001f;
	
	void Start () {
		_fade = gameObject.GetComponent<LensFlare>();
		_startPos = gameObject.transform.position;
	}
	
	public void AccendiZucca(bool accendi){
		this.gameObject.renderer.enabled = accendi;	
	}
	
	// Update is called once per frame
	void Update () {
		// Starts with _fadeIn false and target 0.75, so brightness first falls to 0.75. It then
		// climbs to a target in 0.87–1.0 and falls to one in 0.65–0.85, and keeps alternating.
		if(_fadeIn) {
			this.FadeIn();
		}
		else {
			FadeOut();
		}
		
		if(_muovi) {
			MoveLight();
		}
	}
	
	/// <summary>
	/// Moves by moveSpeed per frame, not per second, and turns at ±moveRange from the start x. With
	/// the defaults it takes 10 frames to reach the left edge and then 20 to cross to the right.
	/// </summary>
	public void MoveLight() {
		if(_moveDx) {
			if(gameObject.transform.position.x < _startPos.x + moveRange) {
				_tempPos = gameObject.transform.position;
				_tempPos.x += moveSpeed;
				gameObject.transform.position = _tempPos;
			}
			else {
				_moveDx = false;
			}
		}
		else {
			if(gameObject.transform.position.x > (_startPos.x - moveRange)) {
				_tempPos = gameObject.transform.position;
				_tempPos.x -= moveSpeed;
				gameObject.transform.position = _tempPos;
			}
			else {
				_moveDx = true;
			}
		}
	}
	
	public void FadeIn() {
		
		if(_fade.brightness >= _tempGoalAlpha) {
			_fadeIn = false;
			_tempGoalAlpha = Random.Range(LowRangeMin, LowRangeMax);
		}
		else {
			_fade.brightness += _fadeSpeed * Time.deltaTime;
		}
	}
	
	public void FadeOut() {
		
		if(_fade.brightness <= _tempGoalAlpha) {
			_fadeIn = true;
			_tempGoalAlpha = Random.Range(HighRangeMin, HighRangeMax);
		}
		else {
			_fade.brightness -= _fadeSpeed * Time.deltaTime;
		}
		
	}
	
}
