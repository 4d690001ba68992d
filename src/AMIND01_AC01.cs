/*
 * Once _timerExplosion seconds have passed after Execute, DelayedShoot changes the botola sprite,
 * then a second later starts a looping gas sound and smoke. After two more seconds it shows
 * ascensore and vetroAscensore and enables the gasMask collider before EndAction. OnGameContinue
 * applies the same end state at once, without the waits, the sound or the initial 15-particle
 * burst, then calls the base implementation.
 */
using UnityEngine;
using System.Collections;

public class AMIND01_AC01 : Action
{
	private bool isStarted = false;
	
	public tk2dSprite botola;
	public tk2dSprite ascensore;
	public tk2dSprite vetroAscensore;
	public ParticleSystem smokeParticle;
	public GameObject gasMask;
	
	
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
		botola.SetSprite("AMIND02_TRIGGER01");
		yield return new WaitForSeconds(1);
		Ariel.Play("gasLoss_sfx", Ariel.SoundType.SFX, "EFFECTS", true, false);
		smokeParticle.enableEmission = true;
		// Emit(15) adds an immediate burst of 15 particles before continuous emission starts with
		// Play.
		smokeParticle.Emit(15);
		smokeParticle.Play();
		// loop and playOnAwake are set after Play has already started; playOnAwake only takes
		// effect the next time the object is activated.
		smokeParticle.loop = true;
		smokeParticle.playOnAwake = true;
		yield return new WaitForSeconds(2);
		ascensore.renderer.enabled = true;
		vetroAscensore.renderer.enabled=true;
		gasMask.collider.enabled = true;
        EndAction();

    }

	public override void OnGameContinue() 
	{
		botola.SetSprite("AMIND02_TRIGGER01");
		smokeParticle.enableEmission = true;
		smokeParticle.Play();
		smokeParticle.loop = true;
		smokeParticle.playOnAwake = true;
		ascensore.renderer.enabled = true;
		vetroAscensore.renderer.enabled=true;
		gasMask.collider.enabled = true;
		base.OnGameContinue();
	}
	
    public void OnDisable()
    {

    }
}
