/*
 * Plays a short cutscene once Execute has been called, starting DelayedShoot on the first frame
 * after Execute with no delay check. The coroutine cross-fades sprites through their FadeObject
 * components, fires the gun particles and a shot sound twice, swaps sprite frames, and shakes
 * objects with iTween.PunchPosition using the hash_shake settings built in Start. It ends with
 * sophiaInGinocchio faded in and smoke playing. The waits add up to 0.5 + 0.35 + 1 + 0.25 + 0.5 +
 * 1 = 3.6 seconds before EndAction.
 */
using UnityEngine;
using System.Collections;

public class AMCEN04_AC01 : Action
{
	private bool isStarted = false;
	
	public GameObject sophiaInPiedi;
	public GameObject sophiaInGinocchio;
	public GameObject sophiaColtello;
	public GameObject sophiaColtelloMano;
	public GameObject sophiaColtelloColtello;
	public ParticleSystem gunParticle;
	public ParticleSystem smokeParticle;
	public ParticleSystem coltelloParticle;
	public ParticleSystem sophiaColpitaParticle;
	
	private float _timer = 0f;
	
	private bool isExploded = false;
	private bool isShooted = false;
	private bool isEstintore = false;
	private bool stop = false;
	
	private BloomAndLensFlares bloomy;
		
	public float _timerExplosion = 2f;
	public float _timerShots = 4f;
	public float _timerEstintore = 6f;
	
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
		// Built once and reused for both punches: an offset of 0.1 on x and y and none on z over
		// 0.25 seconds, so Start must run before the coroutine.
		hash_shake = iTween.Hash("name","shake", "amount",new Vector3(0.1f,0.1f,0), "time",0.25f);
    }

    void Update()
    {
        if (!isStarted)
        {
            return;
        }

        if (!isEstintore)
        {
            isEstintore = true;
            StartCoroutine(DelayedShoot());
        }

    }

    IEnumerator DelayedShoot()
    {
		// The three knife sprites fade in while sophiaInPiedi fades out over the same 0.5 seconds
		// that the next wait covers.
		sophiaColtello.GetComponent<FadeObject>().FadeIn(0.5f);
		sophiaColtelloColtello.GetComponent<FadeObject>().FadeIn(0.5f);
		sophiaColtelloMano.GetComponent<FadeObject>().FadeIn(0.5f);
		sophiaInPiedi.GetComponent<FadeObject>().FadeOut(0.5f,false);
		       
        yield return new WaitForSeconds(0.5f);
	
		// Emit(30) releases a single burst of 30 particles without turning on continuous emission.
		gunParticle.Emit(30);
		Ariel.Play("shot01_sfx", Ariel.SoundType.SFX, "ACTIONS", false, true);
		
        yield return new WaitForSeconds(0.35f);
		
        Ariel.Play("gunRicochet_sfx", Ariel.SoundType.SFX, "CHARS", false, true);

		// Switches frames by sprite name, so this name must exist in the sprite's collection.
		sophiaColtelloMano.GetComponent<tk2dSprite>().SetSprite("sophiaColtello_manoAperta");
		coltelloParticle.enableEmission = true;
		coltelloParticle.Play();
		
       	iTween.PunchPosition(sophiaColtello,hash_shake);
		
		// Looked up by name, so an object called ColtelloAnim must be active in the scene at this
		// point.
		GameObject.Find("ColtelloAnim").animation.Play();

        yield return new WaitForSeconds(1);
		
		gunParticle.Emit(30);
		Ariel.Play("shot01_sfx", Ariel.SoundType.SFX, "ACTIONS", false, true);
		
		yield return new WaitForSeconds(0.25f);	
		
		sophiaColpitaParticle.enableEmission = true;
		sophiaColpitaParticle.Play();
		
		sophiaInPiedi.GetComponent<tk2dSprite>().SetSprite("sophia di spalle_LadraColpita");
       	iTween.PunchPosition(sophiaInPiedi,hash_shake);
		
		sophiaColtello.GetComponent<FadeObject>().FadeOut(0.25f,true);
		// The hand is hidden at once by disabling its renderer instead of being faded like the
		// other sprites.
		sophiaColtelloMano.renderer.enabled = false;
		sophiaInPiedi.GetComponent<FadeObject>().FadeIn(0.25f);

        yield return new WaitForSeconds(0.5f);
		
		// Cross-fades sophiaInPiedi to sophiaInGinocchio over 0.25 seconds while the smoke starts.
		sophiaInPiedi.GetComponent<FadeObject>().FadeOut(0.25f,true);
		sophiaInGinocchio.GetComponent<FadeObject>().FadeIn(0.25f);
		smokeParticle.enableEmission = true;
		smokeParticle.Play();

        yield return new WaitForSeconds(1);
		
        EndAction();
    }

    public void OnDisable()
    {

    }
}
