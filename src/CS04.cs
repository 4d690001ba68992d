/*
 * Non-interactive cutscene built in Awake. It fades in with the camera placed at (2.48, 0.36),
 * pans toward (-0.63, 4.89) starting at 5, and fades out and in again at the end. Update advances
 * the reader and loads the menu or the next level once Play returns false. Start hides the cursor
 * and GUI and records the CS05 unlock.
 */
using UnityEngine;

using System.Collections.Generic;

public class CS04 : MonoBehaviour 
{
	
	public CutSceneReader reader;
	public int idxSceneList = -1;
	
	private void Awake()
	{

		float totalTimeline = 0;
		
		List<CutSceneState> cutscene = new List<CutSceneState>();

        cutscene.Add(new CutSceneState_fade("fadein", totalTimeline, 5f, true));
        
        cutscene.Add(new CutSceneState_movecamera(string.Empty, totalTimeline, 0, true, new Vector3(2.48f, 0.36f, -10), false, 1, null));

        totalTimeline += 5;

        cutscene.Add(new CutSceneState_movecamera(string.Empty, totalTimeline, 10f, true, new Vector3(-0.6285391f, 4.88899f, -10f), false, 1, null));
		
		// totalTimeline becomes 15, so the fade out is at 12. After adding 3, the final fade in is
		// at 18.
		totalTimeline += 10;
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

        // This scene sets the CS05 flag in HOEngine and persists it as "CS05_unlocked".
        HOEngine.CS05_unlocked = true;
        PlayerPrefs.SetString("CS05_unlocked", "true");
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
