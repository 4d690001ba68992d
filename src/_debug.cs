/*
 * Draws five horizontally centred language buttons; a click sets the matching HOEngine force flag
 * and loads the next scene in build order.
 */
using UnityEngine;

public class _debug : MonoBehaviour {

	void Start () {
	
	}
	
    void OnGUI()
    {
        // Shifting by half the 150-pixel button width centres each button on the main camera's
        // pixel rect.
        Vector2 center = Camera.main.pixelRect.center;
        center.x -= 75.0f;
        if (GUI.Button(new Rect(center.x, 110, 150, 50), "English"))
        {
            HOEngine.forceEng = true;
            Application.LoadLevel(Application.loadedLevel + 1);
        }
        if (GUI.Button(new Rect(center.x, 200, 150, 50), "French"))
        {
            HOEngine.forceFre = true;
            Application.LoadLevel(Application.loadedLevel + 1);
        }
        if (GUI.Button(new Rect(center.x, 290, 150, 50), "Spanish"))
        {
            HOEngine.forceSpa = true;
            Application.LoadLevel(Application.loadedLevel + 1);
        }
        if (GUI.Button(new Rect(center.x, 370, 150, 50), "German"))
        {
            HOEngine.forceGer = true;
            Application.LoadLevel(Application.loadedLevel + 1);
        }
        if (GUI.Button(new Rect(center.x, 460, 150, 50), "Italian"))
        {
            HOEngine.forceIta = true;
            Application.LoadLevel(Application.loadedLevel + 1);
        }
    }

	void Update () {
	
	}
}
