using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Sound-only cutscene. The total length of 12 s is set by hand to match the sound, not read from
/// the clip.
/// </summary>
public class CS06: MonoBehaviour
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
		
		
		// 8 s for the sound plus 1 s of padding. The fade-out starts at 6 and the last fade-in at
		// 9.
		begintime+=8; //tempo giusto suono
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
	    // Unlocks this cutscene for the extras menu and saves it to disk at once.
	    HOEngine.CS06_unlocked=true;
        PlayerPrefs.SetString("CS06_unlocked","true");
        PlayerPrefs.Save();
	}
	
	// Update is called once per frame
	void Update () {
		// At the end, go back to the menu if replayed from extras, otherwise go to the next scene
		// in build order.
		if(!reader.Play())
		{
            if (HOEngine.isVideoExtra == true)
                Application.LoadLevel("MENU");
            else
            {
                LogicManager.LoadNextLogicScene();
                Application.LoadLevel(Application.loadedLevel + 1);
            }
			
		}
		
	}
	
}
