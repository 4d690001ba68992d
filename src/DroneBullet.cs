/*
 * Moves a short-lived bullet toward a point at x 11, z -10 with a random height, and destroys it
 * after half a second.
 */
using UnityEngine;

public class DroneBullet : MonoBehaviour {

	private Vector3 goalPos;

	void Start () {
	
		goalPos = new Vector3(11, Random.Range(0.8f,1.5f), -10);
		Invoke("EndBullet", 0.5f);
	}
	
	void Update () {
	
		this.gameObject.transform.position = Vector3.Lerp(this.gameObject.transform.position, goalPos, 1 * Time.deltaTime);
	}


	public void EndBullet() {
	
		Destroy(this.gameObject);
	}
}
