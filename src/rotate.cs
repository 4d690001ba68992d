/*
 * Spins the object about Y at rot degrees per second.
 */
using UnityEngine;

public class rotate : MonoBehaviour {

    public float rot;

    void Update()
    {

        transform.Rotate(new Vector3(0, rot * Time.deltaTime, 0));
    }

}
