/*
 * Non-interactive cutscene. Awake schedules a camera snap and pan, the CS02_01 prefab, a
 * "ferrari_sfx" sound and fades, and Update advances the reader. Once Play returns false, Update
 * loads the menu or the next level. Start hides the cursor and the GUI and records the CS02 unlock
 * in HOEngine and PlayerPrefs.
 */
using UnityEngine;

using System.Collections.Generic;

public class CS02 : MonoBehaviour 
{
	
	public CutSceneReader reader;
	public int idxSceneList = -1;
	
	private void Awake()
	{
		float totalTimeline = 0;
   
		List<CutSceneState> cutscene = new List<CutSceneState>();
		
		cutscene.Add(new CutSceneState_changeCamera(string.Empty, totalTimeline - 1 * 0.01f, 0, false));
		// The -0.1 offset puts the camera snap before the prefab load at 0, and the pan follows at
		// 0.1.
		cutscene.Add(new CutSceneState_movecamera(string.Empty, totalTimeline - 1 * 0.1f, 0.0f, true, new Vector3(1.262679f, 1f, -19.51901f), false, 1, null));
        cutscene.Add(new CutSceneState_loadprefab("CS02_01", totalTimeline, 0));
		cutscene.Add(new CutSceneState_movecamera(string.Empty, totalTimeline + 1 * 0.1f, 10f, true, new Vector3(1f, -0.5f, -19.51901f), false, 1, null));

        // The sound step starts at 3 seconds, during the pan that began at 0.1.
        cutscene.Add(new CutSceneState_playSound("ferrari_sfx", "Ferrari", totalTimeline + 3f, 5f));

        cutscene.Add(new CutSceneState_fade("fadein", totalTimeline, 5f, true));
            
		
		// totalTimeline becomes 12, so the fade out lands at 9 and, after adding 3, the final fade
		// in at 15.
		totalTimeline += 12;

        cutscene.Add(new CutSceneState_fade("fade", totalTimeline - 3, 5f, false));


   
        totalTimeline += 3;
        
        cutscene.Add(new CutSceneState_fade("fadein", totalTimeline, 5f, true));
        

		reader = new CutSceneReader(cutscene);
	}
		
	// Use this for initialization
	void Start () 
	{
		GameObject.Find("Cursor").renderer.enabled = false;
        
        GameObject.Find("_GUI").GetComponent<Interface>().ShowGui(false);

        HOEngine.CS02_unlocked = true;
        PlayerPrefs.SetString("CS02_unlocked", "true");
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
