/*
 * Alternates a red and a blue lens flare every 0.35 s in Update. The public MoveLight, FadeIn and
 * FadeOut each take one step of a sway or a flicker of this object's own flare per call, the same
 * way LensTremble does.
 */
using UnityEngine;

public class LensPolice : MonoBehaviour {
	
	public LensFlare redLens;
	public LensFlare blueLens;
	
	public float _fadeSpeed = 1;
	
	public float _tempGoalAlpha = 0.75f;
	
	private LensFlare _fade;
	private bool _fadeIn;
	
	private float _timer;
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
		_timer = Time.time;
		_fade = gameObject.GetComponent<LensFlare>();
		_startPos = gameObject.transform.position;
	}
	
	public void AccendiZucca(bool accendi){
		this.gameObject.renderer.enabled = accendi;	
	}
	
	// Update is called once per frame
	void Update () {
		// The timer restarts from the current time, so each switch waits at least 0.35 s. After
		// every switch exactly one of the two lenses is on.
		if(Time.time > _timer + 0.35f){
            _timer = Time.time;	
			if(redLens.enabled){
				blueLens.enabled = true;
				redLens.enabled = false;
			}
			else{
				redLens.enabled = true;
				blueLens.enabled = false;
			}
		}
	}
	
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
		
		// Brightness climbs to the target; then a lower target in 0.65–0.85 is drawn and _fadeIn
		// is cleared. FadeOut mirrors this with a target in 0.87–1.0.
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
