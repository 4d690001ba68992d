using UnityEngine;

public class HintEffect : MonoBehaviour 
{
	public FadeObject _fade;
	private float _timer;
	private bool _isFading;

	// Use this for initialization
	void Start () 
	{
		_timer = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// After 3.5 seconds a one-second fade starts; the flag keeps it from restarting each
		// frame.
		if (Time.time - _timer > 3.5f && !_isFading)
		{
			_isFading = true;
			_fade.FadeOut(1, false);
		}
		// Removed at 5 seconds, after the fade has ended.
		if (Time.time - _timer > 5)
			GameObject.Destroy(this.gameObject);
	}
}
