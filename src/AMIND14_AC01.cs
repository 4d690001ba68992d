/*
 * Plays a shooting sequence keyed to the time since Execute: once _timerExplosion seconds have
 * passed, Update fires a flash-bang with sound and a sprite change and, in the same frame, starts
 * a coroutine that fires eight gunshots, shows a bullet hole with smoke on the third, and finally
 * swaps which sprite is visible before ending the action. Each step runs once because its flag is
 * latched before acting.
 */
using UnityEngine;
using System.Collections;

public class AMIND14_AC01 : Action {
	
	bool isStarted = false;
	public tk2dSprite direttoreLee, octurniMorto;
	public ParticleSystem gunParticle, sparkleParticle, smokeParticle;
	public GameObject foroProiettile;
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
		
	}
	
	
	void Update () {
		if(!isStarted)
			return;
		
		// This block and the next test the same delay, so the flash-bang and the coroutine start
		// on the same frame.
		if (!isExploded && Time.time-_timer>=_timerExplosion){
			isExploded=true;
			
			Ariel.Play("flashbang_sfx", Ariel.SoundType.SFX, "ACTIONS", false, true);
			Camera.mainCamera.GetComponent<Cameraman>().SE_FlashBang(7);
			direttoreLee.SetSprite("AMIND14_LEE02");
		}
		
		if (!isShooted && Time.time-_timer>=_timerExplosion){
			isShooted=true;
			StartCoroutine(DelayedShoot());
		}
		 
		if (!isEstintore && Time.time-_timer>=_timerExplosion){
			isEstintore=true;
		}
	} 
	
	/// <summary>
	/// Timeline after the flash-bang: shots at 5.5, 6, 6.5, 7.25, 8.25, 8.75, 9.75 and 10.25 s,
	/// ricochet at 6.85 s, sprite swap and EndAction at 12.25 s.
	/// </summary>
	IEnumerator DelayedShoot(){
		yield return new  WaitForSeconds(5.5f);
		//fai partire sparo FPS e rumore audio
		gunParticle.Emit(30);
		Ariel.Play("shot01_sfx", Ariel.SoundType.SFX, "ACTIONS", false, true);
		
		yield return new  WaitForSeconds(0.5f);
		//fai partire sparo FPS e rumore audio
		gunParticle.Emit(30);
		Ariel.Play("shot01_sfx", Ariel.SoundType.SFX, "ACTIONS", false, true);
		yield return new  WaitForSeconds(0.5f);
		
		//fai partire sparo FPS e rumore audio
		Debug.Log("terzo sparo");
		
		// On the third shot only, the bullet hole and smoke appear, with gas and ricochet sounds
		// layered over the gunshot.
		gunParticle.Emit(30);
		foroProiettile.renderer.enabled=true;
		smokeParticle.enableEmission = true;
		smokeParticle.Play();
		Ariel.Play("shot01_sfx", Ariel.SoundType.SFX, "ACTIONS", false, true);
		Ariel.Play("gasLoss_sfx", Ariel.SoundType.SFX, "EFFECTS", false, true);
		yield return new  WaitForSeconds(0.35f);
		Ariel.Play("gunRicochet_sfx", Ariel.SoundType.SFX, "CHARS", false, true);
		yield return new  WaitForSeconds(0.4f);
		
		gunParticle.Emit(30);
		Ariel.Play("shot01_sfx", Ariel.SoundType.SFX, "ACTIONS", false, true);
		yield return new  WaitForSeconds(1);
		
		gunParticle.Emit(30);
		Ariel.Play("shot01_sfx", Ariel.SoundType.SFX, "ACTIONS", false, true);
		yield return new  WaitForSeconds(0.5f);
		
		gunParticle.Emit(30);
		Ariel.Play("shot01_sfx", Ariel.SoundType.SFX, "ACTIONS", false, true);
		yield return new  WaitForSeconds(1);
		
		gunParticle.Emit(30);
		Ariel.Play("shot01_sfx", Ariel.SoundType.SFX, "ACTIONS", false, true);
		yield return new  WaitForSeconds(0.5f);
		
		gunParticle.Emit(30);
		Ariel.Play("shot01_sfx", Ariel.SoundType.SFX, "ACTIONS", false, true);
		
		yield return new  WaitForSeconds(2f);
		// Hiding direttoreLee and showing octurniMorto swaps which sprite is visible just before
		// EndAction hands control back.
		direttoreLee.renderer.enabled=false;
		octurniMorto.renderer.enabled=true;
		
		EndAction();
	}
	public void OnDisable(){
		
	}
}
