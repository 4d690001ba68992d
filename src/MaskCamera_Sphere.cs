/*
 * Mask that shows or hides the renderer of the scene object named MaskSphere, finding it once in
 * Start, and plays a power-on or power-off sound.
 */
using UnityEngine;

public class MaskCamera_Sphere : MaskCamera
{
		GameObject maskSphere;
		// Use this for initialization
		void Start ()
		{
				maskSphere = GameObject.Find ("MaskSphere");
		}
		
		public override void EnableMask ()
		{
				maskSphere.renderer.enabled = true;
				Ariel.Play ("powerOn_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		}
		
		public override void DisableMask ()
		{
				maskSphere.renderer.enabled = false;
				Ariel.Play ("powerOff_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		}
}
