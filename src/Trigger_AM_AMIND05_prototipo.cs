/*
 * Execute swaps an intact model for a broken one. It hides every PartiIntegre renderer, shows
 * PartiRotte with their colliders, shows Particellari and starts their emission, then reports
 * completion and disables itself without running any base effects.
 */
using UnityEngine;
using Hayate;
using System.Collections.Generic;
public class Trigger_AM_AMIND05_prototipo : Trigger_AM 
{
	public List<GameObject> PartiIntegre;
	public List<GameObject> PartiRotte;
	public List<GameObject> Particellari;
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
		foreach(GameObject g in PartiIntegre)
		{
			g.renderer.enabled = false; 
		}
		foreach(GameObject g in PartiRotte)
		{
			g.renderer.enabled = true;
			g.collider.enabled = true;
		}
		foreach(GameObject g in Particellari)
		{
			g.renderer.enabled = true;
			g.particleSystem.enableEmission = true;
		}
        LOGIC_MANAGER.Trigger_AM_Done();
        enabled = false;
    }
}
