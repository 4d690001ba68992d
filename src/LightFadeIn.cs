using UnityEngine;

// fades the attached light in from zero up to its starting intensity
public class LightFadeIn : MonoBehaviour {
	
	private float goal;

	void Start () {
        // Goal is the intensity set in the editor; the light is turned on at zero.
        goal = light.intensity; 
		light.intensity = 0;
		light.enabled = true;
	}

	void Update() {
        // Rises one unit per second and disables this script once past the goal by 0.01.
        if (light.intensity >= goal + 0.01) {
            enabled = false;
            return;
        }
		light.intensity += Time.deltaTime ;
	}
}
