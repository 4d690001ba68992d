using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sound-only cutscene like CS06, but its timing is 2 s longer.
/// </summary>
public class CS05: MonoBehaviour
{
   	public CutSceneReader reader; //cutscene1

    public int idxSceneList = -1;

	void Awake()
	{	
		float begintime=0;
		
		//lista delle azioni
		List<CutSceneState> states = new List<CutSceneState>();
		//EFFETTI===
		states.Add(new CutSceneState_playSound("ferrariEnd_sfx","Ferrari",begintime+0.1f,5));		//Tempo necessario affichè il suono non fuoriesca!!
		//==========
		//fadein
		states.Add(new CutSceneState_fade("fadein",begintime,5f,true));
		
		
		// 10 s for the sound plus 1 s of padding. The fade-out starts at 8 and the last fade-in at
		// 11.
		begintime+=10; //tempo giusto suono
		++begintime;
	
		//fadeout
		states.Add(new CutSceneState_fade("fade",begintime-3,5f,false));
		begintime+=3;
		//fadein
		states.Add(new CutSceneState_fade("fadein",begintime,5f,true));
		
			
		//===========
		
		//inizializzazione del reader delle CS.
		reader = new CutSceneReader(states);
	
	}

	// Use this for initialization
	void Start () {
		GameObject.Find("Cursor").renderer.enabled=false;
		GameObject.Find("_GUI").GetComponent<Interface>().ShowGui(false);
	    // Uses the same unlock flag as CS05_PROMONTORIO, so playing either one unlocks the same
	    // extras entry.
	    HOEngine.CS08_unlocked=true;
        PlayerPrefs.SetString("CS08_unlocked","true");
        PlayerPrefs.Save();
	}
	
	// Update is called once per frame
	void Update () {
		// Once the reader finishes, leave to the menu or to the next scene in build order.
		if(!reader.Play())
		{
            if (HOEngine.isVideoExtra == true)
                UnityEngine.Application.LoadLevel("MENU");
            else
            {
                LogicManager.LoadNextLogicScene();
                Application.LoadLevel(Application.loadedLevel + 1);
            }
			
		}
		
	}
	
}
