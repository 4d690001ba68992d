/*
 * Plays a shooting cutscene once Execute has been called. _timerExplosion is private and never
 * assigned, so it stays 0 and DelayedShoot starts on the first Update after Execute. The coroutine
 * swaps mainScene for nooScene for 3 seconds and back, then fires ten bursts from gunParticle,
 * each with a shot sound and an iTween shake of August. Along the way it starts smoke and sparks
 * and switches off a lens flare at each of three spots, swaps Lee for DeadLee, and fades out every
 * monitor in MonitorsList before calling EndAction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AMCEN04_AC02 : Action
{
	private bool isStarted = false;
	
	public GameObject mainScene;
	public GameObject nooScene;
	public GameObject August;
	public GameObject Lee;
	public GameObject DeadLee;
	public GameObject SophiaInginocchiata;
	public List<FadeObject> MonitorsList;
	public ParticleSystem gunParticle;
	public ParticleSystem sparkleParticle1;
	public ParticleSystem sparkleParticle2;
	public ParticleSystem sparkleParticle3;
	public ParticleEmitter smokeParticle1;
	public ParticleEmitter smokeParticle2;
	public ParticleEmitter smokeParticle3;
	public LensFlare lens1;
	public LensFlare lens2;
	public LensFlare lens3;
	
	private float _timer = 0f;
	
	private bool isExploded = false;
	private bool isShooted = false;
	private bool isEstintore = false;
	private bool stop = false;
	
	private BloomAndLensFlares bloomy;
		
	private float _timerExplosion;
	private float _timerShots = 4f;
	private float _timerEstintore = 6f;
	
	Hashtable hash_shake;
	
	public override void Execute()
	{
		base.Execute();
		isStarted = true;
		_timer = Time.time;
	}
	
	void Start()
    {
        _timer = Time.time;
		// Shake shared by every shot: 0.1 units on x and y over 0.1 seconds, shorter than the
		// smallest gap between shots (0.25 seconds), so each punch finishes before the next.
		hash_shake = iTween.Hash("name","shake", "amount",new Vector3(0.1f,0.1f,0), "time",0.1f);
    }

    void Update()
    {
        if (!isStarted)
        {
            return;
        }

        if (!isEstintore)
			if(Time.time - _timer >= _timerExplosion)
			{
	            isEstintore = true;
	            StartCoroutine(DelayedShoot());
	        }

    }

    IEnumerator DelayedShoot()
    {
		yield return new WaitForSeconds(1);
		// SetActiveRecursively switches the object and all its children; mainScene is turned back
		// on 3 seconds later.
		mainScene.SetActiveRecursively(false);
		nooScene.SetActiveRecursively(true);
		// Activating objects does not change a renderer's enabled flag, so August's renderer is
		// switched on explicitly.
		August.renderer.enabled = true;
			
		yield return new WaitForSeconds(3);
		nooScene.SetActiveRecursively(false);
		mainScene.SetActiveRecursively(true);
		
		yield return new WaitForSeconds(0.5f);
			
		//sparo 1
		gunParticle.Emit(30);
		Ariel.Play("shot01_sfx", Ariel.SoundType.SFX, "ACTIONS", false, true);
       	iTween.PunchPosition(August,hash_shake);
		yield return new WaitForSeconds(0.25f);
		
		//sparo 2
		gunParticle.Emit(30);
		Ariel.Play("shot01_sfx", Ariel.SoundType.SFX, "ACTIONS", false, true);
       	iTween.PunchPosition(August,hash_shake);
        // Each of the three spots pairs a legacy emitter, a particle system and a lens flare;
        // shots 2, 5 and 7 handle spots 1, 2 and 3 in that order.
        smokeParticle1.emit = true;
        sparkleParticle1.enableEmission = true;
        sparkleParticle1.Play();
        lens1.enabled = false;
        
		yield return new WaitForSeconds(0.3f);
		
		//sparo 3
		gunParticle.Emit(30);
		Ariel.Play("shot01_sfx", Ariel.SoundType.SFX, "ACTIONS", false, true);
       	iTween.PunchPosition(August,hash_shake);
		
		yield return new WaitForSeconds(0.5f);
		
		//sparo 4
		gunParticle.Emit(30);
		Ariel.Play("shot01_sfx", Ariel.SoundType.SFX, "ACTIONS", false, true);
       	iTween.PunchPosition(August,hash_shake);
		// The face object is found by name and hidden before Lee and DeadLee cross-fade over 1
		// second.
		GameObject.Find("CHAR_LEE_face").renderer.enabled = false;
		Lee.GetComponent<FadeObject>().FadeOut(1.0f, true);
		DeadLee.GetComponent<FadeObject>().FadeIn(1.0f);
			
		yield return new WaitForSeconds(0.6f);
		
		//sparo 5
		gunParticle.Emit(30);
		Ariel.Play("shot01_sfx", Ariel.SoundType.SFX, "ACTIONS", false, true);
       	iTween.PunchPosition(August,hash_shake);
        smokeParticle2.emit = true;
        sparkleParticle2.enableEmission = true;
        sparkleParticle2.Play();
        lens2.enabled = false;
        
		yield return new WaitForSeconds(0.25f);
		
		//sparo 6
		gunParticle.Emit(30);
		Ariel.Play("shot01_sfx", Ariel.SoundType.SFX, "ACTIONS", false, true);
       	iTween.PunchPosition(August,hash_shake);
		
		yield return new WaitForSeconds(0.5f);
		
		//sparo 7
		gunParticle.Emit(30);
		Ariel.Play("shot01_sfx", Ariel.SoundType.SFX, "ACTIONS", false, true);
       	iTween.PunchPosition(August,hash_shake);	
        smokeParticle3.emit = true;
        sparkleParticle3.enableEmission = true;
        sparkleParticle3.Play();
        lens3.enabled = false;
        
        // Every monitor fades out over 1 second; an empty list fades nothing.
        foreach(FadeObject monitor in MonitorsList)
        monitor.FadeOut(1.0f, false);
		
		yield return new WaitForSeconds(0.42f);
		//sparo 8/9/10
		gunParticle.Emit(30);
		Ariel.Play("shot01_sfx", Ariel.SoundType.SFX, "ACTIONS", false, true);
       	iTween.PunchPosition(August,hash_shake);
		
       	yield return new WaitForSeconds(0.25f);
		
		gunParticle.Emit(30);
		Ariel.Play("shot01_sfx", Ariel.SoundType.SFX, "ACTIONS", false, true);
       	iTween.PunchPosition(August,hash_shake);
		
		yield return new WaitForSeconds(0.36f);
		gunParticle.Emit(30);
		Ariel.Play("shot01_sfx", Ariel.SoundType.SFX, "ACTIONS", false, true);
       	iTween.PunchPosition(August,hash_shake);
		
        // The waits add up to about 7.93 seconds; EndAction follows the last shot with no closing
        // wait, so the last shake and the fades may still be running.
        EndAction();
    }

    public void OnDisable()
    {

    }
}
