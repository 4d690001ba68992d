/*
 * Runs a scripted capture scene as one coroutine started on the first frame after Execute: it
 * enables camera vignetting, fades in characters, drives Cameraman zooms and moves, fires the gun
 * and every electricity particle system with sound and shake, swaps sprites, fades to black and
 * ends the action. Execute sets isStarted, which Update waits on; OnGUI draws the black overlay
 * using the fade state written by FadeSceneIn and FadeSceneOut.
 */
using UnityEngine;
using System.Collections;
using System;

public class AMIND10_AC01 : Action {
	
	bool isStarted = false;
	public tk2dSprite massone, massoneBraccio, sophia;
	public ParticleSystem taserParticle1, taserParticle2, gun;
	public System.Collections.Generic.List<ParticleSystem> elettricity;
	public GameObject lensElettricity, energyPentacle;
	private Cameraman _cameraman;
	float alphaFadeGoalValue;
	float alphaFadeValue = 1;
	float fadeSeconds = 20f;
	public Texture2D blackTexture;
	bool isFadingIn;
	bool isFadingOut;
	
	float _timer;
	bool isExploded = false;
	bool isShooted = false;
	bool isEstintore = false;
	
	public float _timerExplosion = 2;
	public float _timerShots = 4;
	public float _timerEstintore = 6;
	bool stop = false;
	BloomAndLensFlares bloomy;

	public override void Execute()
	{
		base.Execute();
		isStarted=true;
		_timer = Time.time;
		
	}
	// Use this for initialization
	void Start () {
		_timer = Time.time;
		_cameraman = Camera.main.GetComponent<Cameraman>();
	}
	
	
	void Update () {
		if(!isStarted)
			return;
		
		// There is no time check here: the sequence begins as soon as Execute has run, and
		// isEstintore latches so it starts once.
		if (!isEstintore){
			isEstintore=true;
			StartCoroutine(DelayedShoot());
			
		}
	} 
	
	/// <summary>
	/// Timeline: zoom at 0 s, reframe at 2 s, characters fade in at 10 s, arm sprite changes at 13
	/// s, gun at 13.35 s, shocks at 13.45 s, a 3 s fade at 15.45 s and EndAction at 18.45 s.
	/// </summary>
	IEnumerator DelayedShoot(){
		Camera.main.GetComponent<Vignetting>().enabled =true;
		sophia.gameObject.AddComponent<FadeObject>().FadeIn( 1f);
		// The pentacle object is destroyed here, so later steps of this sequence do not touch it.
		Destroy(energyPentacle);
		//zoom the pentacle
		_cameraman.ChangeOrthoSize(0.25f,1,0);
		_cameraman.MoveCamera(new Vector3(0,1.39f,-10),1,0);
		
		yield return new  WaitForSeconds(2);
		
		//zoom square lateralmente alla sophia
		_cameraman.ChangeOrthoSize(1f,0.0018f,0);
		_cameraman.MoveCamera(new Vector3(0,1,-10),0.0018f,0);
		
		yield return new  WaitForSeconds(8);
		
		//fai apparire massone
		massone.gameObject.AddComponent<FadeObject>().FadeIn( 1f);
		massoneBraccio.gameObject.AddComponent<FadeObject>().FadeIn( 1f);
		yield return new  WaitForSeconds(3);
		
		massoneBraccio.SetSprite("massone_taser_braccio2");
		
		yield return new  WaitForSeconds(0.35f);
		gun.enableEmission = true;
		gun.Play();
		
		yield return new  WaitForSeconds(0.1f);
		
		// All systems start in the same frame: the sound plays once per system and both shakes are
		// called again for each, so a longer list stacks sounds rather than spacing them.
		foreach (ParticleSystem party in elettricity)
		{	
			Ariel.Play("electricShock_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
			party.enableEmission = true;
			party.Play();
			party.renderer.enabled =true;
			iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.01f,0.01f,0), 4.5f);
			lensElettricity.GetComponent<LensFlare>().enabled = true;
			iTween.ShakePosition(lensElettricity.gameObject, new Vector3(0.75f,0.5f,0), 4.5f);
		
		}
		
		sophia.SetSprite("sophia di spalle_LadraColpita");
		
		yield return new  WaitForSeconds(2);
		
		
		// The 3 s wait below matches this fade's duration, so the screen is close to black when
		// EndAction runs.
		FadeSceneOut(3,0,1);
		
		yield return new  WaitForSeconds(3);
		
		
		EndAction();
	}
	public void OnDisable(){
	}
	/// <summary>
	/// Sets start alpha, goal and duration; the two flags are kept exclusive, so starting one fade
	/// cancels the other.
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
			if(alphaFadeValue < alphaFadeGoalValue)
			{
				isFadingIn = false;
			}
			// Each Repaint moves alpha by deltaTime / fadeSeconds, clamped to 0..1; with
			// fadeSeconds 3 at 60 fps that is about 0.0056 a frame, reaching 1 after about 180
			// frames.
			alphaFadeValue -= Mathf.Clamp01(Time.deltaTime / fadeSeconds);
			GUI.color = new Color(0, 0, 0, alphaFadeValue);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);
		}
		else if(isFadingOut)
		{
			alphaFadeValue += Mathf.Clamp01(Time.deltaTime / fadeSeconds);
			GUI.color = new Color(0, 0, 0, alphaFadeValue);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);
		}
	}
}
