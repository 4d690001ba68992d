/*
 * Destroys its game object once the enabled time summed in Update exceeds maxTime seconds, or at
 * once when it is disabled.
 */
using UnityEngine;

public class AutoDestroyScript : MonoBehaviour
{
    private float _time;
    public float maxTime = 1.0f;

    void Update()
    {
        _time += Time.deltaTime;
        if (_time > maxTime)
        {
            DestroyObject(gameObject);
        }
    }

    void OnDisable()
    {
        Destroy(gameObject);
    }
}
