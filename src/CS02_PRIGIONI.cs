/*
 * Dialogue cutscene that loads its lines from XMLReader under this GameObject's own name, so the
 * object's name decides which dialogue is read. CutSceneUtility.PlayFullDialogue appends the
 * dialogue steps from 3 seconds on and returns a length that is added to the timeline. Update
 * plays the reader and changes scene when Play returns false. Start records the CS03 unlock.
 */
using UnityEngine;

using System.Collections.Generic;

public class CS02_PRIGIONI : MonoBehaviour 
{
	
	private XMLReader _xmlReader;
	private CutSceneUtility _utility;
	public CutSceneReader reader;
	private List<fraseDialogo> ListaDialoghiCS;
	public int idxSceneList = -1;
	
	private void Awake()
	{
		_xmlReader = GameObject.Find("XMLReader").GetComponent<XMLReader>();
		ListaDialoghiCS = _xmlReader.LoadCSDialogueXml(gameObject.name);
		CutSceneUtility utility = new CutSceneUtility();
		
		float totalTimeline = 0;
		
		List<CutSceneState> cutscene = new List<CutSceneState>();
		
		cutscene.Add(new CutSceneState_fade("fadein", totalTimeline, 5f, true));
		
		totalTimeline += 3;
		
		// For a dialogue length d, totalTimeline becomes 3 + d.
		totalTimeline += utility.PlayFullDialogue(totalTimeline, ListaDialoghiCS, cutscene);	
		
		totalTimeline += 1;
		
		
		totalTimeline += 1;


        // After the two one-second additions, totalTimeline is 5 + d, so the fade out lands at 2 +
        // d and the final fade in at 8 + d.
        cutscene.Add(new CutSceneState_fade("fade", totalTimeline - 3, 5f, false));
   
        totalTimeline += 3;
        
		
		cutscene.Add(new CutSceneState_fade("fadein", totalTimeline, 5f, true));
		reader = new CutSceneReader(cutscene);
	}
		
	// Use this for initialization
	void Start () 
	{
		GameObject.Find("Cursor").renderer.enabled = false;
        // This scene sets the CS03 unlock flag, both in memory and persisted through
        // PlayerPrefs.Save.
        HOEngine.CS03_unlocked = true;
        PlayerPrefs.SetString("CS03_unlocked", "true");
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
