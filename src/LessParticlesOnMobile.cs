using UnityEngine;

// on mobile devices, particles are slowing down the game, this script 
// will reduce their number by the specified parameters


public class LessParticlesOnMobile : MonoBehaviour
{
	private ParticleSystem _particleS;
	private ParticleEmitter _particleE;
	public float emissionRatePercentage = 50; // default: 50%	
	public float sizePercentage = 150; // default: 150%
	public bool onIos = true;
	public bool onAndroid = true;

	/// <summary>
	/// Scaling is done once in Awake; onIos is never read, and with onAndroid off nothing is
	/// changed on any platform.
	/// </summary>
	void Awake() {
		
		if(!onAndroid) {

			return;
		}
		
		_particleS = gameObject.GetComponent<ParticleSystem>();
		_particleE = gameObject.GetComponent<ParticleEmitter>();
		
		if(_particleS != null) {
			// Percentages scale the value, e.g. rate 20 at 50% becomes 10 and size 1 at 150%
			// becomes 1.5.
			_particleS.emissionRate = (_particleS.emissionRate/100) * emissionRatePercentage;
			_particleS.startSize = (_particleS.startSize/100) * sizePercentage;
		}
		
		if(_particleE != null) {
			_particleE.minEmission = (_particleE.minEmission / 100) * emissionRatePercentage;
			_particleE.maxEmission = (_particleE.maxEmission / 100) * emissionRatePercentage;
			_particleE.minSize = (_particleE.minSize / 100) * sizePercentage;
			_particleE.maxSize = (_particleE.maxSize / 100) * sizePercentage;
		
		}
	}	
}
