using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A camera pan cutscene with a background sound.
/// </summary>
public class CS06_BLITZ: MonoBehaviour
{
   	public CutSceneReader reader; //cutscene1
	
    public int idxSceneList = -1;

	void Awake()
	{	
		float begintime=0;
		
		//lista delle azioni
		List<CutSceneState> states = new List<CutSceneState>();
		//EFFETTI===
		
		//==========
		//fadein
		states.Add(new CutSceneState_fade("fadein",begintime,5f,true));
		// A move with a duration of 0 snaps the camera to its start position while the fade-in
		// begins.
		states.Add(new CutSceneState_movecamera(string.Empty, begintime, 0f, true, new Vector3(2.480f, 0.38f,-10f)));
		
		
		//suono odioriscita
		states.Add(new CutSceneState_playSound("blitzCity_sfx","Piedistallo",begintime+0.1f,0));
		
		
		begintime+=5f;		//durata fade e partenza camera
		
		
		// A 10 s pan that starts when the fade-in ends. The 15 s step below leaves 5 s of hold
		// after the pan.
		states.Add(new CutSceneState_movecamera(string.Empty, begintime, 10f, true, new Vector3(-0.6285391f, 4.888990f, -10f)));
		
		
		begintime+=15f;	//durata tempo camera
	
		
		//fadeout
		states.Add(new CutSceneState_fade("fade",begintime-3,5f,false));
		begintime+=3f;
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
	    HOEngine.CS11_unlocked=true;
        PlayerPrefs.SetString("CS11_unlocked","true");
        PlayerPrefs.Save();
	}
	
	// Update is called once per frame
	void Update () {
		// At the end, go back to the menu or to the next scene in build order.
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
