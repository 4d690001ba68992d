/*
 * Runs a one-shot sequence as soon as Execute has been called; unlike the timed variant, Update
 * starts DelayedShoot on the first frame after Execute with no delay check. The coroutine starts
 * sparks and smoke on drone01 and turns off two lens flares. It then stops drone01's animation and
 * hands its motion to iTween, which moves and rotates it toward droneGoal over 7 seconds while
 * DroneShooting fires bullets for 3 seconds. After 4 more seconds it calls EndAction.
 * OnGameContinue reproduces the end state directly, snapping drone01 to droneGoal with zero-time
 * tweens.
 */
using UnityEngine;
using System.Collections;

public class AMCEN02N_AC02 : Action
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
	
	public ParticleSystem gunParticle;
	public ParticleSystem drone1Smoke;
	public ParticleSystem drone1Scintille;
	public GameObject drone01;
	public GameObject drone02;
	public GameObject droneGoal;
	public GameObject droneBullet;
	public GameObject coltello;
	public LensFlare lens01;
	public LensFlare lens02;
	
	private Hashtable hashy1;
	private Hashtable hashy2;
	
	public override void Execute()
	{
		base.Execute();
		isStarted = true;
		_timer = Time.time;
	}
	

    void Start()
    {
        _timer = Time.time;
        particlePrefab = Resources.Load("Prefabs/Particles/ExplosionSimple") as GameObject;
        // The hashes copy droneGoal's position and rotation as they are in Start, so moving
        // droneGoal later does not change where drone01 ends up during DelayedShoot.
        hashy1 = iTween.Hash("name","moveDrone","position",droneGoal.transform.position,"time",7,"easetype",iTween.EaseType.easeInOutBounce);
        hashy2 = iTween.Hash("name","rotateDrone","rotation",droneGoal.transform.rotation,"time",7,"easetype",iTween.EaseType.easeInExpo);
    }

    void Update()
    {
        if (!isStarted)
        {
            return;
        }
        // The flag is set before the coroutine starts, so it runs only once per component.
        if (!isEstintore)
        {
            isEstintore = true;
            StartCoroutine(DelayedShoot());
        }
    }

    IEnumerator DelayedShoot()
    {
        Ariel.Play("swordCollide_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
        drone1Scintille.enableEmission = true;
        drone1Scintille.Play();
        drone1Smoke.enableEmission = true;
        drone1Smoke.Play();
        lens01.enabled = false;
        lens02.enabled = false;
        Ariel.Play("elettricity_sfx", Ariel.SoundType.SFX, "ANIMS", true, false);
        yield return new WaitForSeconds(1);		
        drone01.animation.Stop();
        iTween.MoveTo(drone01, hashy1);
        iTween.RotateTo(drone01, hashy2);
        gunParticle.enableEmission = true;
        gunParticle.Play();
        // At 0.1-second intervals over the 3-second wait below this spawns about 30 bullets; the
        // 7-second tweens keep running after firing stops.
        InvokeRepeating("DroneShooting", 0.0f, 0.1f);		
        Ariel.Play("machineGun_sfx", Ariel.SoundType.SFX, "AMCEN02N_DRONE01", true, false);
        yield return new WaitForSeconds(3);
        // Cancels every Invoke on this component, which here is the DroneShooting repeat.
        CancelInvoke();
        gunParticle.enableEmission = false;
        GameObject.Find("AMCEN02N_DRONE01").audio.Stop();
        GameObject.Find("AMCEN02N_DRONE01").audio.loop = false;
        GameObject.Find("AMCEN02N_DRONE01").audio.playOnAwake = false;
        drone01.animation.playAutomatically = false;
        // drone02 is null-checked because it may be unassigned or destroyed, as
        // AMCEN02N_AC01.OnGameContinue does; Unity's null comparison is also true for a destroyed
        // object.
        if(drone02!=null)
            drone02.animation.playAutomatically = false;
        yield return new WaitForSeconds(4);
        EndAction();

    }
	
	/// <summary>
	/// Restores what the sequence leaves behind without its timing: sparks, smoke and the looping
	/// electricity sound restart, both flares and the gun particles stay off, and no bullets are
	/// fired.
	/// </summary>
	public override void OnGameContinue() {
        Ariel.Play("elettricity_sfx", Ariel.SoundType.SFX, "ANIMS", true, false);
        drone1Scintille.enableEmission = true;
        drone1Scintille.Play();
        drone1Smoke.enableEmission = true;
        drone1Smoke.Play();
        lens01.enabled = false;
        lens02.enabled = false;
        gunParticle.enableEmission = false;
        drone01.animation.playAutomatically = false;
        if(drone02!=null)
            drone02.animation.playAutomatically = false;
	   	// Rebuilt with time 0 so drone01 is placed at droneGoal's current position and rotation
	   	// with no animated duration; this replaces the 7-second hashes built in Start.
	   	hashy1 = iTween.Hash("name","moveDrone","position",droneGoal.transform.position,"time",0,"easetype",iTween.EaseType.easeInOutBounce);
        hashy2 = iTween.Hash("name","rotateDrone","rotation",droneGoal.transform.rotation,"time",0,"easetype",iTween.EaseType.easeInExpo);
        iTween.MoveTo(drone01, hashy1);
        iTween.RotateTo(drone01, hashy2);
        // coltello is destroyed only when the logic item found as ITEM_KNIFE reports active.
        if(LogicManager.FindItemInLogic("ITEM_KNIFE").active)
            Destroy(coltello);
	}
	
    public void DroneShooting()
    {
        Instantiate(droneBullet, drone01.transform.position, drone01.transform.localRotation);
    }

    public void OnDisable()
    {

    }
}
