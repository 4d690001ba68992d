/*
 * On each left mouse press, pushes emitter's rigidbody with a random force of -10000 to 10000 on
 * each axis.
 */
using UnityEngine;

public class addRDNforce : MonoBehaviour {

	public GameObject emitter;

	void Update () {
		if(Input.GetMouseButtonDown(0)){
			emitter.rigidbody.AddForce(new Vector3(Random.Range(-1.0f,1.0f)*10000, Random.Range(-1.0f,1.0f)*10000,Random.Range(-1.0f,1.0f) *10000) );
		}
	
	  
	}
}
