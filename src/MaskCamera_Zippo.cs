/*
 * Mask that acts as a lighter. Disabling it stops the smoke, fire and dust particles and turns off
 * both mask lights. Enabling it turns the lights back on, emits a burst of 50 sparks, and then
 * restarts the flames through a deferred call.
 */
using UnityEngine;

public class MaskCamera_Zippo : MaskCamera
{
		
		GameObject maskLight;
		GameObject maskLight2;
		public GameObject zippo;
		
		public ParticleSystem smoke;
		public ParticleSystem fire;
		public ParticleSystem fireDust;
		public ParticleSystem scintille;
		
		/// <summary>
		/// Starts true, so EnableMask does nothing until DisableMask has run once.
		/// </summary>
		bool acceso = true;
		// Use this for initialization
		void Start ()
		{
				maskLight = GameObject.Find ("MaskLight");
				maskLight2 = GameObject.Find ("MaskLight2");
		}
		
		public override void EnableMask ()
		{
				AccendiAccendino ();
		}
		
		public override void DisableMask ()
		{
				SpegniAccendino ();
		}
		
		void SpegniAccendino ()
		{
				acceso = false;
				smoke.Stop ();
				fire.Stop ();
				fireDust.Stop ();
				maskLight.light.enabled = false;
				maskLight2.light.enabled = false;
		}
		
		void AccendiAccendino ()
		{
				if (acceso)
						return;
				
				Ariel.Play ("zippo_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
				maskLight.light.enabled = true;
				maskLight2.light.enabled = true;
				scintille.Emit (50);
				// The flame restart and the second sound go through Invoke rather than a direct
				// call, and AccendiAccendinoDelayed sets acceso itself.
				Invoke ("AccendiAccendinoDelayed", 0.0f);
		}
		
		void AccendiAccendinoDelayed ()
		{
				if (acceso)
						return;
				
				acceso = true;
				smoke.Play ();
				fire.Play ();
				fireDust.Play ();
				Ariel.Play ("triggerFireOn_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		}
}
