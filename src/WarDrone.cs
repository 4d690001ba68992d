/*
 * Plays out the destruction of a helicopter and two boats, and switches a laser beam on or off.
 * Each Destroy method starts a coroutine that plays an explosion sound, spawns the ExplosionSimple
 * particle prefab near the target and turns off its lights. After 2 seconds the coroutine switches
 * on every renderer, particle system and legacy emitter under a named fire object. Only the
 * helicopter is moved and then destroyed; the boats are left burning.
 */
using UnityEngine;
using System.Collections;

public class WarDrone : MonoBehaviour
{
	public GameObject laser ; 
	public GameObject copter ;
	public GameObject boat01 ;
	public GameObject boat02 ;

	public void EnableLaserBeam()
	{
		// Shows the beam and plays its sound; DisableLaserBeam hides it without a sound.
		laser.renderer.enabled = true ; 
		Ariel.Play ("raygun_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
	}
	
	public void DisableLaserBeam()
	{
		laser.renderer.enabled = false ; 
	}

	public void DestroyCopter()
	{
		StartCoroutine(DelayedDestryCopter());
	}
	
	public IEnumerator DelayedDestryCopter()
	{
		GameObject fireCopter = GameObject.Find("FireCopter");
		Ariel.Play ("nearExplosion_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		GameObject particlePrefab = Resources.Load("Prefabs/Particles/ExplosionSimple") as GameObject;
		// The explosion is placed slightly left of and above the center of ANIM01's bounds, at a
		// fixed z of 9.
		Vector3 tempyVec = GameObject.Find("ANIM01").renderer.bounds.center;
		GameObject particle = Instantiate(particlePrefab, new Vector3(tempyVec.x - 0.05f , tempyVec.y + 0.1f , 9), new Quaternion(0,0,0,0)) as GameObject; 
		// The animation is stopped before the tween starts, so only the tween moves the copter.
		copter.animation.Stop();


		// The 7-second move matches the two waits of 2 and 5 seconds, so the copter is destroyed
		// as the move ends.
		Hashtable hashy = iTween.Hash("name", "moveCopter","position", new Vector3(1.5f , -2 , 15) , "time", 7 , "easetype" , iTween.EaseType.easeInOutQuad);	
		iTween.MoveTo(copter,hashy);

		GameObject.Find("LightCopter01").GetComponent<LensFlare>().enabled = false;
		GameObject.Find("LightCopter02").GetComponent<LensFlare>().enabled = false;
		GameObject.Find("ANIM01").renderer.enabled = false;

		yield return new WaitForSeconds(2);

		// GetComponentsInChildren without includeInactive returns components on active objects
		// only, so the fire's children need to be active, with their renderers and emission turned
		// off.
		Renderer[] renderers = fireCopter.GetComponentsInChildren<Renderer>();
		foreach(Renderer re in renderers)
		{
			re.enabled = true;
		}

		ParticleSystem[] particles = fireCopter.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem pa in particles)
		{
			pa.enableEmission = true;
			pa.Play();
		}

		ParticleEmitter[] particlesEm = fireCopter.GetComponentsInChildren<ParticleEmitter>();
		foreach(ParticleEmitter pa in particlesEm)
		{
			pa.emit = true;
		}

		yield return new WaitForSeconds(5);

		Destroy(copter);
	}

	public void DestroyBoat01()
	{
		StartCoroutine(DelayedDestroyBoat01());
	}
	
	public IEnumerator DelayedDestroyBoat01()
	{
		GameObject fireBoat = GameObject.Find("FireBoat1");
		Ariel.Play ("nearExplosion_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		GameObject particlePrefab = Resources.Load("Prefabs/Particles/ExplosionSimple") as GameObject;
		// Boat 1's explosion sits just right of and below FireBoat1's own position, at z 9.
		GameObject particle = Instantiate(particlePrefab, new Vector3(fireBoat.transform.position.x + 0.05f , fireBoat.transform.position.y - 0.05f , 9), new Quaternion(0,0,0,0)) as GameObject; 

		GameObject.Find("LightBoat01").GetComponent<LensFlare>().enabled = false;
		
		yield return new WaitForSeconds(2);
		
		Renderer[] renderers = fireBoat.GetComponentsInChildren<Renderer>();
		foreach(Renderer re in renderers)
		{
			re.enabled = true;
		}
		
		ParticleSystem[] particles = fireBoat.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem pa in particles)
		{
			pa.enableEmission = true;
			pa.Play();
		}
		
		ParticleEmitter[] particlesEm = fireBoat.GetComponentsInChildren<ParticleEmitter>();
		foreach(ParticleEmitter pa in particlesEm)
		{
			pa.emit = true;
		}
	}

	public void DestroyBoat02()
	{
		StartCoroutine(DelayedDestroyBoat02());
	}
	
	public IEnumerator DelayedDestroyBoat02()
	{
		GameObject fireBoat = GameObject.Find("FireBoat2");
		Ariel.Play ("nearExplosion_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		GameObject particlePrefab = Resources.Load("Prefabs/Particles/ExplosionSimple") as GameObject;
		// Boat 2 uses z 8 and an offset only in y, and two lens flares are turned off instead of
		// one.
		GameObject particle = Instantiate(particlePrefab, new Vector3(fireBoat.transform.position.x , fireBoat.transform.position.y - 0.1f , 8), new Quaternion(0,0,0,0)) as GameObject; 
		
		GameObject.Find("LightBoat02_01").GetComponent<LensFlare>().enabled = false;
		GameObject.Find("LightBoat02_02").GetComponent<LensFlare>().enabled = false;
		
		yield return new WaitForSeconds(2);
		
		Renderer[] renderers = fireBoat.GetComponentsInChildren<Renderer>();
		foreach(Renderer re in renderers)
		{
			re.enabled = true;
		}
		
		ParticleSystem[] particles = fireBoat.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem pa in particles)
		{
			pa.enableEmission = true;
			pa.Play();
		}
		
		ParticleEmitter[] particlesEm = fireBoat.GetComponentsInChildren<ParticleEmitter>();
		foreach(ParticleEmitter pa in particlesEm)
		{
			pa.emit = true;
		}
	}

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
