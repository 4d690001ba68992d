/*
 * Pulses the scale around its Awake value plus 0.1, swinging by up to 0.5 on each axis as phase
 * advances speed radians per second. It also turns 20 degrees per second about both X and Y.
 */
using UnityEngine;



public class scaleRotation : MonoBehaviour {

    float phase;

    Vector3 baseScale;

    public float speed;

    void Awake()
    {
        baseScale = transform.localScale;
    }

    void Update()
    {
        transform.localScale = new Vector3(0.1f+baseScale.x + Mathf.Sin(phase) / 2, 0.1f+baseScale.y + Mathf.Sin(phase) / 2, 0.1f+baseScale.z + Mathf.Sin(phase) / 2);
        phase += speed * Time.deltaTime;

        transform.Rotate(new Vector3(1,1,0) * 20 * Time.deltaTime);
    }

}
