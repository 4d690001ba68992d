/*
 * Plays a timed explosion sequence once the action is started: two seconds after Execute, Update
 * launches a single coroutine that shakes the camera, spawns explosion particles with sound at
 * random spots, begins a fade to black partway through and then reports the action finished.
 * Execute arms the sequence and resets the shared _timer that Update measures against, so the
 * delay counts from Execute rather than from Start. OnGUI draws the fade from the alpha, duration
 * and direction that FadeSceneIn and FadeSceneOut set.
 */
using UnityEngine;
using System.Collections;
using System;

public class AMIND06_AC01 : Action {
	
	bool isStarted = false;
	private Cameraman _cameraman;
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
	private GameObject particlePrefab;
	public Texture2D blackTexture;
	bool isFadingIn;
	bool isFadingOut;


	public override void Execute()
	{
		base.Execute();
		isStarted=true;
		// Resetting the timer here makes the _timerExplosion delay count from Execute; Update
		// ignores the value set in Start because isStarted is still false until now.
		_timer = Time.time;
		
	}
	// Use this for initialization
	void Start () {
		_timer = Time.time;
		_cameraman = Camera.main.GetComponent<Cameraman>();
		
		// Loaded once here and reused for every explosion; Start runs before the first Update, so
		// the prefab is in place before the coroutine can begin.
		particlePrefab = Resources.Load("Prefabs/Particles/ExplosionSimple") as GameObject;
	}
	
	
	void Update () {
		if(!isStarted)
			return;
		
		// isEstintore latches so the coroutine starts only once; with the default of 2 it begins
		// on the first frame at least 2 s after Execute.
		if (!isEstintore && Time.time-_timer>=_timerExplosion){
			isEstintore=true;
			StartCoroutine(DelayedShoot());
			
		}
		
		
		
	} 
	 
	/// <summary>
	/// Timeline from coroutine start: 6 s of light shake, then ten explosions from 6 s to 10.75 s,
	/// a stronger shake at the sixth, and EndAction at 12.25 s, which is 14.25 s after Execute with
	/// the default delay.
	/// </summary>
	IEnumerator DelayedShoot(){
		iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.0021f,0.002f,0), 5.9f);
		yield return new  WaitForSeconds(6);
		
		Ariel.Play("generatore_sfx",Ariel.SoundType.SFX, "OneshotSound", false, true);
		iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.01f,0.01f,0), 5f);
		Ariel.Play("nearExplosion_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		// Each explosion lands at a random x in -0.9..0.9 and y in 0.9..1.9, at z 5.
		Instantiate(particlePrefab, new Vector3(UnityEngine.Random.Range(-0.9f,0.9f),UnityEngine.Random.Range(0.9f,1.9f),5), Quaternion.identity);
		
		yield return new  WaitForSeconds(1);
		Ariel.Play("nearExplosion_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		Instantiate(particlePrefab, new Vector3(UnityEngine.Random.Range(-0.9f,0.9f),UnityEngine.Random.Range(0.9f,1.9f),5), Quaternion.identity);
		// The fade to black starts 7 s into the coroutine and overlaps the remaining explosions.
		FadeSceneOut(7,0,1);
		
		yield return new  WaitForSeconds(0.25f);
		Ariel.Play("nearExplosion_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		Instantiate(particlePrefab, new Vector3(UnityEngine.Random.Range(-0.9f,0.9f),UnityEngine.Random.Range(0.9f,1.9f),5), Quaternion.identity);
		yield return new  WaitForSeconds(1);
		Ariel.Play("nearExplosion_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		Instantiate(particlePrefab, new Vector3(UnityEngine.Random.Range(-0.9f,0.9f),UnityEngine.Random.Range(0.9f,1.9f),5), Quaternion.identity);
		yield return new  WaitForSeconds(0.25f);
		Ariel.Play("nearExplosion_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		Instantiate(particlePrefab, new Vector3(UnityEngine.Random.Range(-0.9f,0.9f),UnityEngine.Random.Range(0.9f,1.9f),5), Quaternion.identity);
		yield return new  WaitForSeconds(0.25f);
		Ariel.Play("nearExplosion_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		Instantiate(particlePrefab, new Vector3(UnityEngine.Random.Range(-0.9f,0.9f),UnityEngine.Random.Range(0.9f,1.9f),5), Quaternion.identity);
		iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.02f,0.02f,0), 3f);
		yield return new  WaitForSeconds(1);
		
		Ariel.Play("nearExplosion_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		Instantiate(particlePrefab, new Vector3(UnityEngine.Random.Range(-0.9f,0.9f),UnityEngine.Random.Range(0.9f,1.9f),5), Quaternion.identity);
		yield return new  WaitForSeconds(0.25f);
		Ariel.Play("nearExplosion_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		Instantiate(particlePrefab, new Vector3(UnityEngine.Random.Range(-0.9f,0.9f),UnityEngine.Random.Range(0.9f,1.9f),5), Quaternion.identity);
		yield return new  WaitForSeconds(0.5f);
		
		Ariel.Play("nearExplosion_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		Instantiate(particlePrefab, new Vector3(UnityEngine.Random.Range(-0.9f,0.9f),UnityEngine.Random.Range(0.9f,1.9f),5), Quaternion.identity);
		yield return new  WaitForSeconds(0.25f);
		Ariel.Play("nearExplosion_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		Instantiate(particlePrefab, new Vector3(UnityEngine.Random.Range(-0.9f,0.9f),UnityEngine.Random.Range(0.9f,1.9f),5), Quaternion.identity);
		
		yield return new  WaitForSeconds(1.5f);
		
		
		EndAction();
	}
	public void OnDisable(){
	
	}
	/// <summary>
	/// Starting a fade-in clears isFadingOut, and OnGUI checks isFadingIn first, so only one
	/// direction is ever drawn.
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
	
	/// <summary>
	/// Each call moves alpha by deltaTime / fadeSeconds, clamped to 0..1, then draws a full-screen
	/// black texture at that alpha; for example fadeSeconds 7 at 60 fps gives steps of about
	/// 0.0024.
	/// </summary>
	private void OnGUI() {
		if(isFadingIn)
		{
			// The stop test runs before the subtraction, so the pass that takes alpha below the
			// goal still draws and later passes draw nothing.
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
			// Fade-out has no end test here, so the overlay keeps being drawn until FadeSceneIn is
			// called.
			alphaFadeValue += Mathf.Clamp01(Time.deltaTime / fadeSeconds);
			GUI.color = new Color(0, 0, 0, alphaFadeValue);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);
		}
	}
}
