/*
 * When enabled, unless onAndroid is false, hides the object by disabling its renderer or, if
 * disableRenderer is off, by deactivating it.
 */
using UnityEngine;

public class DisableOnMobile : MonoBehaviour 
{
    
    public bool disableRenderer;
    public bool onIos = true;
    public bool onAndroid = true;

    void OnEnable()
    {
        if (!onAndroid)
            return;

        if (disableRenderer)
        {
            gameObject.renderer.enabled = false;
        }
        else
        {
            gameObject.SetActive(false);
        }
        
    }
}
