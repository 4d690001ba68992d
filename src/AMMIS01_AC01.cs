/*
 * Covers a scene transition with a black overlay: on the first frame after Execute, Update starts
 * a coroutine that fades to black over 5 s, switches to a 5 s fade back after 4 s, and ends the
 * action 2 s later while the fade-in is still under way. OnGUI draws the overlay from the alpha,
 * duration and direction fields that FadeSceneIn and FadeSceneOut write. Awake and Start also
 * build iTween parameter tables for shake, scale, rotation and text colour.
 */
using UnityEngine;
using System.Collections;

public class AMMIS01_AC01 : Action {
	
	bool isStarted = false;
	float _timer;
	bool isExploded = false;
	bool isShooted = false;
	bool isEstintore = false;
	
	public float _timerExplosion = 2;
	public float _timerShots = 4;
	public float _timerEstintore = 6;
	bool stop = false;
	BloomAndLensFlares bloomy;
	float alphaFadeGoalValue;
	float alphaFadeValue = 1;
	float fadeSeconds = 20f;
	public Texture2D blackTexture;
	bool isFadingIn;
	bool isFadingOut;
	GameObject noooText;
	
	public TextMesh  GuiText_text;
	public GameObject  textShadow;
	Hashtable hashy1;
	Hashtable hashy2;
	Hashtable hashy3;
	Hashtable hashy4;
	Hashtable hash_shake;
	Hashtable hash_scale;
	Hashtable hash_rotate;



	public override void Execute()
	{
		base.Execute();
		isStarted=true;
		_timer = Time.time;
		
	}
	void Awake(){
		iTween.Init(gameObject);	
		hash_shake = iTween.Hash( "name", "shake",  "amount", new Vector3(0.5f, 0.5f, 0), "time", 5f );
		hash_scale = iTween.Hash( "name", "scale",  "scale", new Vector3(1,1,1), "time", 5f );
		hash_rotate= iTween.Hash( "name", "rotate",  "amount", new Vector3(0,0,10), "time", 5f );

		
	}
	
	// Use this for initialization
	void Start () {
		
		_timer = Time.time;
		
		
		hashy1 = iTween.Hash( "name", "textstartshadow",  "color", new Color(1,1,1,1), "time", 5f, "delay", 0f);
		hashy2 = iTween.Hash( "name", "textendshadow",  "color", new Color(1,1,1,1), "time", 5f, "delay", 0.1f);
		hashy3 = iTween.Hash( "name", "textstartshadow",  "color", new Color(0,0,0,0), "time", 5f, "delay", 0f);
		hashy4 = iTween.Hash( "name", "textendshadow",  "color", new Color(0,0,0,0), "time", 5f, "delay", 0.1f);


	}
	
	
	void Update () {
		if(!isStarted)
			return;
		
		// No delay is checked; isEstintore latches so the coroutine starts on the first frame
		// after Execute and only once.
		if (!isEstintore){
			isEstintore=true;
			StartCoroutine(DelayedShoot());
			
		}
	} 
	
	/// <summary>
	/// Worked timing: after 4 s the fade-out is near 0.8 alpha, FadeSceneIn resets it to 1, and
	/// after 2 more s it has dropped to about 0.6 when EndAction runs.
	/// </summary>
	IEnumerator DelayedShoot(){
		FadeSceneOut(5,0,1);
		yield return new  WaitForSeconds(4);
		FadeSceneIn(5,1,0);
		
		yield return new  WaitForSeconds(2);
		EndAction();
	}
	
	public void OnDisable(){
	
	}
	/// <summary>
	/// Alpha is reset to startFadingValue, so a running fade jumps to that value rather than
	/// reversing from where it was.
	/// </summary>
	public void FadeSceneIn(float time, float startFadingValue = 1, float goalFadingValue = 0)
	{
		fadeSeconds = time;
		alphaFadeValue = startFadingValue;
		alphaFadeGoalValue = goalFadingValue;
		isFadingIn = true;
		isFadingOut = false;
	}
	
	public void FadeSceneOut(float time, float startFadingValue = 0, float goalFadingValue = 1)
	{
		fadeSeconds = time;
		alphaFadeValue = startFadingValue;
		alphaFadeGoalValue = goalFadingValue;
		isFadingIn = false;
		isFadingOut = true;
	}
	
	private void OnGUI() {
		// OnGUI runs for several events a frame; alpha steps once a frame, on Repaint.
		if(Event.current.type != EventType.Repaint)
			return;
		if(isFadingIn)
		{
			// The stop test runs before the subtraction, so the pass that takes alpha below the
			// goal still draws and the next one stops.
			if(alphaFadeValue < alphaFadeGoalValue)
			{
				isFadingIn = false;
			}
			alphaFadeValue -= Mathf.Clamp01(Time.deltaTime / fadeSeconds);
			GUI.color = new Color(0, 0, 0, alphaFadeValue);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);
		}
		else if(isFadingOut)
		{
			// Fade-out has no end test, so drawing continues until FadeSceneIn is called.
			alphaFadeValue += Mathf.Clamp01(Time.deltaTime / fadeSeconds);
			GUI.color = new Color(0, 0, 0, alphaFadeValue);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);
		}
	}
}
