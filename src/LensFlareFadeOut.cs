using UnityEngine;

public class LensFlareFadeOut : MonoBehaviour {
	private LensFlare lensy;
	// Use this for initialization
	void Start () {
	
		lensy = gameObject.GetComponent<LensFlare>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(lensy.brightness <= 0) {
			Destroy(gameObject);
		}
		else {
			// Brightness drops 0.1 per second, so from 1 the object is destroyed after about 10 s.
			lensy.brightness -= Time.deltaTime / 10;
		}
	}
}
