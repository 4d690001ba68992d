/*
 * Fades a tk2dSprite's alpha or colour over time. Each FadeIn, FadeOut or FadeColor call sets a
 * mode flag and a speed. Update then steps the sprite's colour each frame until the target is
 * reached and runs the registered completion callbacks. Update checks fade-out, then fade-in, then
 * colour, so only one mode advances per frame.
 */
using UnityEngine;

public class FadeObject : MonoBehaviour {
	
	// demo so far :
	// fadein
	// fadeout
	// fadein && callback
	// fadeout && callback
	// fadeoutColors
	
	public delegate void onFadeCompletedDelegate();
	
	/// <summary>
	/// A multicast completion delegate. Start adds the no-op OnFadeCompleted, so it is non-null
	/// whenever Update invokes it.
	/// </summary>
	private onFadeCompletedDelegate _fadeCompletedDel;
	
	private bool _fadeOut;
	private bool _fadeIn;
	private bool _fadeColor;
	private bool _fadeHierarchy;
	private float _fadeSpeed;
	private float _fadeTimeLeft;
	private Color _tempColor;
	private Color _goalColor;
	private Color _colorDelta;
	
	void Start () {
		_fadeCompletedDel += OnFadeCompleted;
	}
	
	void OnFadeCompleted() {}
	
	
	
	public void FadeOut(float time, bool fadeHierarchy) {
		
		_fadeIn = false;
		_fadeOut = true;
		_fadeColor = false;
		// With fadeHierarchy set, Update also copies the alpha to every tk2dSprite on and under
		// this object.
		_fadeHierarchy = fadeHierarchy;
		_tempColor = gameObject.GetComponent<tk2dSprite>().color;
		
		if(time > 0) {
			_fadeSpeed = 1.0f / time;
		}
		else {
			_fadeSpeed = 100;
		}
		
		_fadeTimeLeft = time;
		
		_fadeSpeed *= 0.025f;
		// The speed ends as 1 / time alpha per second. For example, time 2 gives 0.5 per second,
		// so a fully opaque sprite reaches 0 after 2 seconds.
		_fadeSpeed = 1.0f / _fadeTimeLeft;
	}
	
	public void FadeIn(float time) {
		
		_fadeIn = true;
		_fadeOut = false;
		_fadeColor = false;
		
		if(time > 0) {
			_fadeSpeed = 1.0f / time;
		}
		else {
			_fadeSpeed = 100;
		}
		
		_tempColor = gameObject.GetComponent<tk2dSprite>().color;
		// This overload starts from fully transparent and turns the renderer on. The callback
		// overload starts from the current alpha instead.
		_tempColor.a = 0.0f;
		gameObject.GetComponent<tk2dSprite>().color = _tempColor;
		
		gameObject.renderer.enabled = true;
		
		_fadeTimeLeft = time;
		
		_fadeSpeed *= 0.025f;
		_fadeSpeed = 1.0f / _fadeTimeLeft;
	}
	
	
	
	
	public void FadeOut(float time, bool fadeHierarchy, onFadeCompletedDelegate del) {
		
		_fadeIn = false;
		_fadeOut = true;
		_fadeHierarchy = fadeHierarchy;
		// += adds to any callbacks still pending, so several calls made before a fade ends all
		// fire when it ends.
		_fadeCompletedDel += del;
		
		_tempColor = gameObject.GetComponent<tk2dSprite>().color;
		
		if(time > 0) {
			_fadeSpeed = 1.0f / time;
		}
		else {
			_fadeSpeed = 100;
		}
		
		_fadeTimeLeft = time;
		
		_fadeSpeed *= 0.025f;
		_fadeSpeed = 1.0f / _fadeTimeLeft;
		
	}

	
	public void FadeIn(float time, onFadeCompletedDelegate del) {
		
		_fadeIn = true;
		_fadeOut = false;
		_fadeCompletedDel += del;
		
		if(time > 0) {
			_fadeSpeed = 1.0f / time;
		}
		else {
			_fadeSpeed = 100;
		}
		
		_tempColor = gameObject.GetComponent<tk2dSprite>().color;
		
		_fadeTimeLeft = time;
		_fadeSpeed = 1.0f / _fadeTimeLeft;
	}
	
	
	
	public void FadeColor(float time, Color goalColor) {
	
		_fadeIn = false;
		_fadeOut = false;
		_fadeColor = true;
		
		if(time > 0) {
			_fadeSpeed = 1.0f / time;
		}
		else {
			_fadeSpeed = 100;
		}
		
		_goalColor = goalColor;
		
		_tempColor = gameObject.GetComponent<tk2dSprite>().color;
		// Update adds _colorDelta * (1 / time) per second, which sums to the whole difference over
		// time seconds. For example, going from (1,0,0,1) to black over 2 s lowers red by 0.5 per
		// second.
		_colorDelta = _goalColor - _tempColor;
		
		_fadeTimeLeft = time;
		_fadeSpeed *= 0.025f;
		_fadeSpeed = 1.0f / _fadeTimeLeft;
		
	}
	
	
	
	
	void Update () {
		
		if(_fadeOut) {
			
			// The fade ends only once alpha is at 0 or below, so the callbacks run on the frame
			// after the last step.
			if(_tempColor.a <= 0) {
				
				_fadeOut = false;
				
				// Resets to just the no-op handler, then runs the callbacks that were registered, so one
				// that starts another fade keeps its own callback.
				onFadeCompletedDelegate completed = _fadeCompletedDel;
				_fadeCompletedDel = null;
				_fadeCompletedDel += OnFadeCompleted;
				completed();
			}
			else {
				_tempColor = gameObject.GetComponent<tk2dSprite>().color;
				_tempColor.a -= (_fadeSpeed * Time.deltaTime);
				gameObject.GetComponent<tk2dSprite>().color = _tempColor;
				// A hierarchy fade takes the sprites below to the same alpha.
				if(_fadeHierarchy)
					foreach(tk2dSprite s in GetComponentsInChildren<tk2dSprite>())
						s.color = new Color(s.color.r, s.color.g, s.color.b, _tempColor.a);
			}
			
		}
		
		else if(_fadeIn) {
			
			// Works like fade-out but ends at alpha 1 or above; the last step can carry alpha past
			// 1.
			if(_tempColor.a >= 1.0f) {
				
				_fadeIn = false;
				
				onFadeCompletedDelegate completed = _fadeCompletedDel;
				_fadeCompletedDel = null;
				_fadeCompletedDel += OnFadeCompleted;
				completed();
			}
			else {
				_tempColor = gameObject.GetComponent<tk2dSprite>().color;
				_tempColor.a += (_fadeSpeed * Time.deltaTime);
				gameObject.GetComponent<tk2dSprite>().color = _tempColor;
			}
			
		}
		
		else if(_fadeColor) {
			
			// Completes once time seconds of steps have added the whole difference; _fadeTimeLeft
			// counts the time left, and the last step takes only that, so the colour stops on the goal.
			if(_fadeTimeLeft <= 0) {
				
				_fadeColor = false;
				
				onFadeCompletedDelegate completed = _fadeCompletedDel;
				_fadeCompletedDel = null;
				_fadeCompletedDel += OnFadeCompleted;
				completed();
			}
			else {
				_tempColor = gameObject.GetComponent<tk2dSprite>().color;
				float step = Mathf.Min(Time.deltaTime, _fadeTimeLeft);
				_fadeTimeLeft -= step;
				_tempColor += (_colorDelta * _fadeSpeed * step);
				gameObject.GetComponent<tk2dSprite>().color = _tempColor;
			}
			
		}
		
	}
}
