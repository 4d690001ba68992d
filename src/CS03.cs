/*
 * Non-interactive cutscene. The camera snaps to y 3.55 at 0 and pans to y -0.5 from 0.1, while a
 * fade in runs. Update advances the reader and loads the menu or the next level once Play returns
 * false. Start hides the cursor and GUI and records the CS04 unlock.
 */
using UnityEngine;

using System.Collections.Generic;

public class CS03 : MonoBehaviour 
{
	
	public CutSceneReader reader;
	public int idxSceneList = -1;
	
	private void Awake()
	{

		float totalTimeline = 0;
		
		List<CutSceneState> cutscene = new List<CutSceneState>();

        cutscene.Add(new CutSceneState_movecamera(string.Empty, totalTimeline, 0.0f, true, new Vector3(0f, 3.55f, -10), false, 1, null));
        // The 0.1 offset orders the pan after the snap that shares the same base time.
        cutscene.Add(new CutSceneState_movecamera(string.Empty, totalTimeline + 1 * 0.1f, 15f, true, new Vector3(0, -0.5f, -10), false, 1, null));
        cutscene.Add(new CutSceneState_fade("fadein", totalTimeline, 5f, true));

		
		// The fade out is at 11 and, after adding 3, the final fade in is at 14.
		totalTimeline += 11;
		cutscene.Add(new CutSceneState_fade("fade", totalTimeline, 5f, false));
		
		totalTimeline += 3;

		
		
		
		cutscene.Add(new CutSceneState_fade("fadein", totalTimeline, 5f, true));
		
		reader = new CutSceneReader(cutscene);
	}
		
	// Use this for initialization
	void Start () 
	{
		GameObject.Find("Cursor").renderer.enabled = false;
        
        GameObject.Find("_GUI").GetComponent<Interface>().ShowGui(false);

        // This scene sets the CS04 flag in HOEngine and persists it as "CS04_unlocked".
        HOEngine.CS04_unlocked = true;
        PlayerPrefs.SetString("CS04_unlocked", "true");
        PlayerPrefs.Save();
	}
		
	// Update is called once per frame
	void Update () 
	{
        if (!reader.Play())
        {
            if (HOEngine.isVideoExtra == true)
            {
                Application.LoadLevel("MENU");
            }
            else
            {
                LogicManager.LoadNextLogicScene();
                Application.LoadLevel(Application.loadedLevel + 1);
              
            }
        }
		
		
						
	}
}
