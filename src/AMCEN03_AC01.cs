/*
 * Plays the warDrone animation once _timerExplosion seconds have passed after Execute, waits 7
 * seconds, switches it to the idle clip and calls EndAction. OnGameContinue skips the wait: it
 * sets the idle clip, destroys the object named Copter, and puts both fire boats into their
 * burning state. It does this by enabling every renderer, particle system and legacy particle
 * emitter under each boat while turning off the boats' lens flares.
 */
using UnityEngine;
using System.Collections;

public class AMCEN03_AC01 : Action
{
	private bool isStarted = false;
	
	public GameObject warDrone;
	
	
	private float _timer = 0f;
	
	private bool isExploded = false;
	private bool isShooted = false;
	private bool isEstintore = false;
	private bool stop = false;
	
	private BloomAndLensFlares bloomy;
		
	public float _timerExplosion = 2f;
	public float _timerShots = 4f;
	public float _timerEstintore = 6f;
	
	public override void Execute()
	{
		base.Execute();
		isStarted = true;
		_timer = Time.time;
	}
	

    void Start()
    {
        _timer = Time.time;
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
        // Play with no clip name plays the default clip; the fixed 7-second wait below does not
        // follow that clip's length.
        warDrone.animation.Play();
        yield return new WaitForSeconds(7);
        warDrone.animation.Stop();
		warDrone.animation.Play("WarDrone01Idle_anim");
        EndAction();		
    }
	
	public override void OnGameContinue() {
		warDrone.animation.Play("WarDrone01Idle_anim");
		Destroy(GameObject.Find("Copter"));
		// GameObject.Find only returns active objects, and the results here are used directly, so
		// FireBoat1, FireBoat2 and the three light objects must exist and be active in the scene
		// when this runs.
		GameObject boat1 = GameObject.Find("FireBoat1");
		GameObject lightBoat01 = GameObject.Find("LightBoat01");
		lightBoat01.GetComponent<LensFlare>().enabled = false;
		// GetComponentsInChildren includes boat1 itself and, by default, only active children; the
		// same three passes are repeated for boat2 below.
		Renderer[] rends = boat1.GetComponentsInChildren<Renderer>();
		foreach (Renderer r in rends)
		{
			r.enabled = true;
		}
		ParticleSystem[] pfxs = boat1.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem p in pfxs)
		{
			p.enableEmission = true;
			p.Play();
		}
		// ParticleEmitter is the legacy particle component, switched on through emit rather than
		// Play.
		ParticleEmitter[] pems = boat1.GetComponentsInChildren<ParticleEmitter>();
		foreach (ParticleEmitter p in pems)
		{
			p.emit = true;
		}
		GameObject boat2 = GameObject.Find("FireBoat2");
		GameObject lightBoatSX = GameObject.Find("LightBoat02_01");
		GameObject lightBoatDX = GameObject.Find("LightBoat02_02");
		lightBoatSX.GetComponent<LensFlare>().enabled = false;
		lightBoatDX.GetComponent<LensFlare>().enabled = false;
		rends = boat2.GetComponentsInChildren<Renderer>();
		foreach (Renderer r in rends)
		{
			r.enabled = true;
		}
		pfxs = boat2.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem p in pfxs)
		{
			p.enableEmission = true;
			p.Play();
		}
		pems = boat2.GetComponentsInChildren<ParticleEmitter>();
		foreach (ParticleEmitter p in pems)
		{
			p.emit = true;
		}
	}
	
    public void OnDisable()
    {

    }
}
