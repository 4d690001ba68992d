using UnityEngine;



public class scaleRotation : MonoBehaviour {

    float p;

    Vector3 oS;

    public float speed;

    void Awake()
    {
        // Base scale is captured once, so the pulse never compounds on itself.
        oS = transform.localScale;
    }

    void Update()
    {
        // Each axis swings from base -0.4 to base +0.6, since 0.1 + sin/2 spans that range.
        transform.localScale = new Vector3(0.1f+oS.x + Mathf.Sin(p) / 2, 0.1f+oS.y + Mathf.Sin(p) / 2, 0.1f+oS.z + Mathf.Sin(p) / 2);
        p += speed * Time.deltaTime;

        transform.Rotate(new Vector3(1,1,0) * 20 * Time.deltaTime);
    }

}
