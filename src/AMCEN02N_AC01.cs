/*
 * Runs a timed sequence once Execute has been called: Update waits until _timerExplosion seconds
 * have passed since Execute, then starts the DelayedShoot coroutine, guarded by isEstintore so it
 * starts once. The coroutine spawns the explosion prefab loaded in Start, plays sounds, and starts
 * particle systems and animations on both drones. Along the way it has DelayedShoot fire bullets
 * from drone01 through InvokeRepeating of DroneShooting until CancelInvoke, and ends with
 * EndAction. OnGameContinue skips all of this and destroys drone02.
 */
using UnityEngine;
using System.Collections;

public class AMCEN02N_AC01 : Action
{
	private bool isStarted = false;
	private float _timer = 0f;
	
	private bool isExploded = false;
	private bool isShooted = false;
	private bool isEstintore = false;
	private bool stop = false;
	
	private BloomAndLensFlares bloomy;
		
	public float _timerExplosion = 2f;
	public float _timerShots = 4f;
	public float _timerEstintore = 6f;
	private GameObject particlePrefab;
	
	public ParticleSystem chaffDust;
	public ParticleSystem chaffSmoke;
	public ParticleSystem gunParticle;
	public ParticleSystem drone2Smoke;
	public ParticleSystem drone2Scintille;
	public GameObject drone01;
	public GameObject drone02;
	public GameObject droneBullet;
	
	public override void Execute()
	{
		base.Execute();
		isStarted = true;
		// Resets the reference time so the _timerExplosion delay counts from Execute, not from
		// Start.
		_timer = Time.time;
	}
	

    void Start()
    {
        _timer = Time.time;
        // Loaded once here and reused for both explosions in DelayedShoot, so Start must have run
        // before the coroutine begins.
        particlePrefab = Resources.Load("Prefabs/Particles/ExplosionSimple") as GameObject;
    }

    void Update()
    {
        if (!isStarted)
        {
            return;
        }

        // isEstintore is set before the coroutine starts, so later frames never start a second
        // copy.
        if (!isEstintore)
			if(Time.time - _timer >= _timerExplosion)
			{
	            isEstintore = true;
	            StartCoroutine(DelayedShoot());
	        }

    }

    IEnumerator DelayedShoot()
    {
        Instantiate(particlePrefab, chaffSmoke.transform.position, new Quaternion(0,0,0,0));
		Ariel.Play("flashbang_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
        Camera.mainCamera.GetComponent<Cameraman>().SE_FlashBang(4.5f);
        chaffSmoke.enableEmission = true;
        chaffSmoke.Play();
        yield return new WaitForSeconds(1);
        chaffDust.enableEmission = true;
        chaffDust.Play();
        yield return new WaitForSeconds(1);
        drone01.animation.Play("Drone01Shoot_anim");
        yield return new WaitForSeconds(1);
		Ariel.Play("machineGun_sfx", Ariel.SoundType.SFX, "AMCEN02N_DRONE01", true, false);
        gunParticle.enableEmission = true;
        gunParticle.Play();
		// Calls DroneShooting by name every 0.1 seconds from now until CancelInvoke below; the
		// waits in between add up to 1 + 1 + 3 = 5 seconds, so about 50 bullets are spawned.
		InvokeRepeating("DroneShooting", 0.0f, 0.1f);
        drone2Scintille.enableEmission = true;
        drone2Scintille.Play();
        drone2Smoke.enableEmission = true;
        drone2Smoke.Play();
        Ariel.Play("farExplosion_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
        drone02.animation.Play("Drone02Explosion_anim");        
        yield return new WaitForSeconds(1);
        Instantiate(particlePrefab, drone02.transform.position, new Quaternion(0,0,0,0));
        yield return new WaitForSeconds(1);		
        yield return new WaitForSeconds(3);
        // The object is found by the same name string passed to Ariel.Play for the machine gun
        // sound above, and its looping audio is stopped and kept from replaying.
        GameObject.Find("AMCEN02N_DRONE01").audio.Stop();
        GameObject.Find("AMCEN02N_DRONE01").audio.loop = false;
        GameObject.Find("AMCEN02N_DRONE01").audio.playOnAwake = false;
        // CancelInvoke with no argument cancels every Invoke on this component, which here is only
        // the DroneShooting repeat.
        CancelInvoke();
        gunParticle.enableEmission = false;
        yield return new WaitForSeconds(4);
        chaffDust.enableEmission = false;
        chaffDust.Stop();
        chaffSmoke.enableEmission = false;
        drone02.animation.playAutomatically = false;
        EndAction();

    }
	
	public override void OnGameContinue() {
		drone02.animation.playAutomatically = false;
		// Removes drone02 outright instead of replaying its explosion.
		Destroy(drone02);   
	}
	
    public void DroneShooting()
    {
        // Spawns one bullet at drone01's position; localRotation equals the world rotation only
        // when drone01 has no rotated parent.
        Instantiate(droneBullet, drone01.transform.position, drone01.transform.localRotation);
    }
	
    public void OnDisable()
    {

    }
}
