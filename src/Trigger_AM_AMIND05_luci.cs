/*
 * Runs the light trigger. Once any required unlock item has been used, it turns on the five light
 * renderers and hides Shadow. It plays the object named by PlayAnimation and sets it to play
 * automatically. It adds a LightFadeIn to spotLight and a LensFlareFadeOut to each room lens, then
 * reports completion and disables its collider and script.
 */
using UnityEngine;
using Hayate;
using System.Collections.Generic;
public class Trigger_AM_AMIND05_luci : Trigger_AM 
{
	#region Variables
	public GameObject light01;
	public GameObject light02;
	public GameObject light03;
	public GameObject light04;
	public GameObject light05;
	public GameObject lightBg;
	public GameObject spotLight;
	public GameObject Shadow;
	public List<LensFlare> roomLens;
	#endregion
	//******************************************************************
	void Start()
    {
        LOGIC_MANAGER = LogicManager.InstanceLogicManager();
    }

	void Update()
    {
    }

    public override void Execute()
    {
		// While locked this returns silently, without the base observe monologue.
		if(unlockWithObj != "null" && !objectUsed) return;
		if(enableCollider != null) enableCollider.collider.enabled = true;
		// Here PlayAnimation holds the name of a scene object found by GameObject.Find.
		GameObject.Find(PlayAnimation).animation.Play();
		GameObject.Find(PlayAnimation).animation.playAutomatically = true;
		light01.renderer.enabled = true;
		light02.renderer.enabled = true;
		light03.renderer.enabled = true;
		light04.renderer.enabled = true;
		light05.renderer.enabled = true;
		Shadow.renderer.enabled = false;
		spotLight.AddComponent<LightFadeIn>();
		
		foreach( LensFlare l in roomLens)
		{
			l.gameObject.AddComponent<LensFlareFadeOut>();
		}
        LOGIC_MANAGER.Trigger_AM_Done();
        collider.enabled = false;
        enabled = false;
    }
}
