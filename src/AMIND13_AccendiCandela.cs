/*
 * Lights a candle when this component is destroyed: OnDestroy switches on the light, every
 * renderer and particle system under candela, sets legacy emitters to emit and plays the ignition
 * sound, so both fields must be assigned beforehand.
 */
using UnityEngine;

public class AMIND13_AccendiCandela : MonoBehaviour {
	public GameObject candela;
	public Light luce;
	
	// Use this for initialization
	void Start () {
	
	}
	public void OnDestroy()
	{
		luce.enabled=true;
		
		Renderer[] renderers = candela.GetComponentsInChildren<Renderer>();
		foreach (Renderer renderer in renderers) {
			renderer.enabled=true;
		}
		
		ParticleSystem[] systems = candela.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem system in systems) {
			system.enableEmission=true;
			system.Play();
		}
		
		ParticleEmitter[] emitters = candela.GetComponentsInChildren<ParticleEmitter>();
		foreach (ParticleEmitter emitter in emitters) {
			emitter.emit=true;
		}
		
		
		Ariel.Play("triggerFireOn_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
	}
}
