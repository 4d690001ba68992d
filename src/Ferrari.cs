/*
 * Dust emission falls from 150 by 25 per second after Start, reaching 100 at 2 s, and stops after
 * 10 s.
 */
using UnityEngine;

public class Ferrari : MonoBehaviour {

	public ParticleEmitter Dust;

	private float timer;
	
	void  Start (){
		timer = Time.time;
	}
	
	void  Update (){
		// stop dust 
		if (Time.time - timer > 10) Dust.emit = false;
		else{
			Dust.maxEmission = 150 - (Time.time - timer) * 25;
			Dust.minEmission = 150 - (Time.time - timer) * 25;
		}
	}
}
