/*
 * Runs a five-emitter light puzzle in which the renderer-enabled flag of each LightEmitterGo is
 * its on/off state. A click on one emitter toggles it and its two neighbours on the ring
 * 1-2-3-4-5-1. After every click UpdateLightings shows each ray whose two emitters are both lit.
 * When all five are lit, the emitters are hidden and made unclickable, every renderer under WORLD
 * is enabled, and the LE_Trigger whose id matches this object's name is passed to ExecuteTrigger.
 * OnGameContinue repeats the same scene changes without executing the trigger.
 */
using UnityEngine;
using System.Xml.Serialization;

public class Trigger_AM_AMOCT10_pentacolo : Trigger_AM {
	public bool ray12Active = false;
	public bool ray13Active = false;
	public bool ray23Active = false;
	public bool ray24Active = false;
	public bool ray25Active = false;
	public bool ray34Active = false;
	public bool ray35Active = false;
	public bool ray14Active = false;
	public bool ray45Active = false;
	public bool ray15Active = false;
	public GameObject ray12Go;
	public GameObject ray13Go;
	public GameObject ray23Go;
	public GameObject ray24Go;
	public GameObject ray25Go;
	public GameObject ray34Go;
	public GameObject ray35Go;
	public GameObject ray14Go;
	public GameObject ray45Go;
	public GameObject ray15Go;
	public GameObject LightEmitterGo01;
	public GameObject LightEmitterGo02;
	public GameObject LightEmitterGo03;
	public GameObject LightEmitterGo04;
	public GameObject LightEmitterGo05;
	public bool LightEmitterGo01Active;
	public bool LightEmitterGo02Active;
	public bool LightEmitterGo03Active;
	public bool LightEmitterGo04Active;
	public bool LightEmitterGo05Active;
	
	// Use this for initialization
	void Start () {
		// LOGIC_MANAGER is used by Execute and by the completion branch of the click handler, so
		// both rely on Start having run first.
		LOGIC_MANAGER = LogicManager.InstanceLogicManager ();
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void OnEnable()
	{
		// Paired with the detach in OnDisable: since Execute sets enabled to false, Unity calls
		// OnDisable and clicks stop reaching this puzzle.
		InputManager.Mouse0DownAttach(OnTrigger_AM_Click);
	}
	public void OnDisable()
	{
		InputManager.Mouse0DownDetach(OnTrigger_AM_Click);
	}
	
	public override void Execute()
	{
		
		//DESTROY
		if (destroyGameobjects!=null)
		{
			foreach (GameObject GO in destroyGameobjects)
			{
				Destroy(GO);
			}
		}
		
		
		LOGIC_MANAGER.Trigger_AM_Done();
		enabled = false;
	}
	
	public void UpdateLightings()
	{
		// Ten rays cover every pair of the five emitters, and a ray's particle renderer is shown
		// only when both of its endpoint emitters are lit. For example, starting from all off,
		// clicking emitter 1 lights 5, 1 and 2, so rays 12, 15 and 25 show and the other seven
		// stay hidden.
		ray12Go.particleSystem.GetComponent<ParticleSystemRenderer>().enabled = LightEmitterGo01.renderer.enabled && LightEmitterGo02.renderer.enabled;
		ray13Go.particleSystem.GetComponent<ParticleSystemRenderer>().enabled = LightEmitterGo01.renderer.enabled && LightEmitterGo03.renderer.enabled;
		ray23Go.particleSystem.GetComponent<ParticleSystemRenderer>().enabled = LightEmitterGo02.renderer.enabled && LightEmitterGo03.renderer.enabled;
		ray24Go.particleSystem.GetComponent<ParticleSystemRenderer>().enabled = LightEmitterGo02.renderer.enabled && LightEmitterGo04.renderer.enabled;
		ray25Go.particleSystem.GetComponent<ParticleSystemRenderer>().enabled = LightEmitterGo02.renderer.enabled && LightEmitterGo05.renderer.enabled;
		ray34Go.particleSystem.GetComponent<ParticleSystemRenderer>().enabled = LightEmitterGo03.renderer.enabled && LightEmitterGo04.renderer.enabled;
		ray35Go.particleSystem.GetComponent<ParticleSystemRenderer>().enabled = LightEmitterGo03.renderer.enabled && LightEmitterGo05.renderer.enabled;
		ray14Go.particleSystem.GetComponent<ParticleSystemRenderer>().enabled = LightEmitterGo01.renderer.enabled && LightEmitterGo04.renderer.enabled;
		ray45Go.particleSystem.GetComponent<ParticleSystemRenderer>().enabled = LightEmitterGo04.renderer.enabled && LightEmitterGo05.renderer.enabled;
		ray15Go.particleSystem.GetComponent<ParticleSystemRenderer>().enabled = LightEmitterGo01.renderer.enabled && LightEmitterGo05.renderer.enabled;
	}
	
	public void OnTrigger_AM_Click(InputEventArgs e)
	{
		// Each block flips an emitter's renderer and then sets its particle emission to match the
		// new state. Clicking emitter 1 toggles 5, 1 and 2, emitter 2 toggles 1, 2 and 3, and so
		// on round the ring, with emitter 5 toggling 4, 5 and 1.
		if (e.hit_obj == LightEmitterGo01)
		{
			LightEmitterGo01.renderer.enabled = !LightEmitterGo01.renderer.enabled;
			if (LightEmitterGo01.renderer.enabled)
			{
				LightEmitterGo01.particleSystem.enableEmission = true;
			}
			else
			{
				LightEmitterGo01.particleSystem.enableEmission = false;
			}
			LightEmitterGo02.renderer.enabled = !LightEmitterGo02.renderer.enabled;
			if (LightEmitterGo02.renderer.enabled)
			{
				LightEmitterGo02.particleSystem.enableEmission = true;
			}
			else
			{
				LightEmitterGo02.particleSystem.enableEmission = false;
			}
			LightEmitterGo05.renderer.enabled = !LightEmitterGo05.renderer.enabled;
			if (LightEmitterGo05.renderer.enabled)
			{
				LightEmitterGo05.particleSystem.enableEmission = true;
			}
			else
			{
				LightEmitterGo05.particleSystem.enableEmission = false;
			}
		}
		// These are separate ifs rather than else-ifs, but a hit object matches at most one block
		// as long as the five emitter fields hold distinct objects.
		if (e.hit_obj == LightEmitterGo02)
		{
			LightEmitterGo01.renderer.enabled = !LightEmitterGo01.renderer.enabled;
			if (LightEmitterGo01.renderer.enabled)
			{
				LightEmitterGo01.particleSystem.enableEmission = true;
			}
			else
			{
				LightEmitterGo01.particleSystem.enableEmission = false;
			}
			LightEmitterGo02.renderer.enabled = !LightEmitterGo02.renderer.enabled;
			if (LightEmitterGo02.renderer.enabled)
			{
				LightEmitterGo02.particleSystem.enableEmission = true;
			}
			else
			{
				LightEmitterGo02.particleSystem.enableEmission = false;
			}
			LightEmitterGo03.renderer.enabled = !LightEmitterGo03.renderer.enabled;
			if (LightEmitterGo03.renderer.enabled)
			{
				LightEmitterGo03.particleSystem.enableEmission = true;
			}
			else
			{
				LightEmitterGo03.particleSystem.enableEmission = false;
			}
		}
		if (e.hit_obj == LightEmitterGo03)
		{
			LightEmitterGo02.renderer.enabled = !LightEmitterGo02.renderer.enabled;
			if (LightEmitterGo02.renderer.enabled)
			{
				LightEmitterGo02.particleSystem.enableEmission = true;
			}
			else
			{
				LightEmitterGo02.particleSystem.enableEmission = false;
			}
			LightEmitterGo03.renderer.enabled = !LightEmitterGo03.renderer.enabled;
			if (LightEmitterGo03.renderer.enabled)
			{
				LightEmitterGo03.particleSystem.enableEmission = true;
			}
			else
			{
				LightEmitterGo03.particleSystem.enableEmission = false;
			}
			LightEmitterGo04.renderer.enabled = !LightEmitterGo04.renderer.enabled;
			if (LightEmitterGo04.renderer.enabled)
			{
				LightEmitterGo04.particleSystem.enableEmission = true;
			}
			else
			{
				LightEmitterGo04.particleSystem.enableEmission = false;
			}
		}
		if (e.hit_obj == LightEmitterGo04)
		{
			LightEmitterGo03.renderer.enabled = !LightEmitterGo03.renderer.enabled;
			if (LightEmitterGo03.renderer.enabled)
			{
				LightEmitterGo03.particleSystem.enableEmission = true;
			}
			else
			{
				LightEmitterGo03.particleSystem.enableEmission = false;
			}
			LightEmitterGo04.renderer.enabled = !LightEmitterGo04.renderer.enabled;
			if (LightEmitterGo04.renderer.enabled)
			{
				LightEmitterGo04.particleSystem.enableEmission = true;
			}
			else
			{
				LightEmitterGo04.particleSystem.enableEmission = false;
			}
			LightEmitterGo05.renderer.enabled = !LightEmitterGo05.renderer.enabled;
			if (LightEmitterGo05.renderer.enabled)
			{
				LightEmitterGo05.particleSystem.enableEmission = true;
			}
			else
			{
				LightEmitterGo05.particleSystem.enableEmission = false;
			}
		}
		if (e.hit_obj == LightEmitterGo05)
		{
			LightEmitterGo01.renderer.enabled = !LightEmitterGo01.renderer.enabled;
			if (LightEmitterGo01.renderer.enabled)
			{
				LightEmitterGo01.particleSystem.enableEmission = true;
			}
			else
			{
				LightEmitterGo01.particleSystem.enableEmission = false;
			}
			LightEmitterGo04.renderer.enabled = !LightEmitterGo04.renderer.enabled;
			if (LightEmitterGo04.renderer.enabled)
			{
				LightEmitterGo04.particleSystem.enableEmission = true;
			}
			else
			{
				LightEmitterGo04.particleSystem.enableEmission = false;
			}
			LightEmitterGo05.renderer.enabled = !LightEmitterGo05.renderer.enabled;
			if (LightEmitterGo05.renderer.enabled)
			{
				LightEmitterGo05.particleSystem.enableEmission = true;
			}
			else
			{
				LightEmitterGo05.particleSystem.enableEmission = false;
			}
		}
		
		// Runs after every click, including clicks that hit no emitter; those leave the emitter
		// state, and so the rays, unchanged.
		UpdateLightings();
		
		
		// Every emitter belongs to exactly three toggle groups and the toggles commute, so
		// starting from all off, one click on each emitter in any order lights all five. This
		// check runs after each single click.
		if (LightEmitterGo01.renderer.enabled && LightEmitterGo02.renderer.enabled && LightEmitterGo03.renderer.enabled && LightEmitterGo04.renderer.enabled && LightEmitterGo05.renderer.enabled)
		{
			// Colliders are turned off first so that no further click can toggle an emitter once
			// all five have been lit.
			LightEmitterGo01.collider.enabled = false;
			LightEmitterGo02.collider.enabled = false;
			LightEmitterGo03.collider.enabled = false;
			LightEmitterGo04.collider.enabled = false;
			LightEmitterGo05.collider.enabled = false;
		
			LightEmitterGo01.renderer.enabled = false;
			LightEmitterGo02.renderer.enabled = false;
			LightEmitterGo03.renderer.enabled = false;
			LightEmitterGo04.renderer.enabled = false;
			LightEmitterGo05.renderer.enabled = false;
		
			GameObject WORLD = GameObject.Find("WORLD");
			// GetComponentsInChildren without includeInactive returns renderers on active objects
			// only, so renderers under inactive children keep their current state.
			Renderer[] renderers = WORLD.GetComponentsInChildren<Renderer>();
			foreach(Renderer R in renderers)
			{
				R.enabled=true;
			}
		
			// If no trigger in the current ambiente has an id equal to this object's name,
			// ExecuteTrigger receives this freshly constructed LE_Trigger. The loop stops at the
			// first match.
			LE_Trigger CURRENT_TRIGGER = new LE_Trigger();
			foreach (LE_Trigger trigger in LogicManager.currentAct.currentAmbiente.triggers)
			{	if (trigger.id == this.name)
				{
					CURRENT_TRIGGER = trigger;
					break;
				}	
			}
			LOGIC_MANAGER.ExecuteTrigger(CURRENT_TRIGGER);
		}
		
	}
	/// <summary>
	/// Applies the collider, emitter and WORLD renderer changes of the all-lit branch but does not
	/// look up or execute the trigger, then calls the base implementation.
	/// </summary>
	public override void OnGameContinue()
	{
		LightEmitterGo01.collider.enabled = false;
		LightEmitterGo02.collider.enabled = false;
		LightEmitterGo03.collider.enabled = false;
		LightEmitterGo04.collider.enabled = false;
		LightEmitterGo05.collider.enabled = false;
		
		LightEmitterGo01.renderer.enabled = false;
		LightEmitterGo02.renderer.enabled = false;
		LightEmitterGo03.renderer.enabled = false;
		LightEmitterGo04.renderer.enabled = false;
		LightEmitterGo05.renderer.enabled = false;
		
		GameObject WORLD = GameObject.Find("WORLD");
		Renderer[] renderers = WORLD.GetComponentsInChildren<Renderer>();
		foreach(Renderer R in renderers)
		{
			R.enabled=true;
		}
									
		base.OnGameContinue();
	}
}
