/*
 * Mask that turns the scene light named MaskLight on or off, finding it once in Start, and asks
 * Ariel to play a matching power sound.
 */
using UnityEngine;

public class MaskCamera_Light : MaskCamera
{
		GameObject maskLight;
		// Use this for initialization
		void Start ()
		{
				maskLight = GameObject.Find ("MaskLight");
		}
		
		public override void EnableMask ()
		{
				maskLight.light.enabled = true;
				Ariel.Play ("powerOn_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		}
		
		public override void DisableMask ()
		{
				maskLight.light.enabled = false;
				Ariel.Play ("powerOff_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		}
}
