using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// The destroy time is relative to the 8 s mark, so lengthening the sound means moving this offset
/// too.
/// </summary>
public class CS05_PROMONTORIO: MonoBehaviour
{
   	public CutSceneReader reader; //cutscene1
	public List<GameObject> ToDestroyList;
	
    public int idxSceneList = -1;

	void Awake()
	{	
		float begintime=0;
		
		//lista delle azioni
		List<CutSceneState> states = new List<CutSceneState>();
		//EFFETTI==
		states.Add(new CutSceneState_playSound("ferrariEnd_sfx","BG02",begintime+0.1f,5));		//Tempo necessario affichè il suono non fuoriesca!!
		//==========
		//fadein
		states.Add(new CutSceneState_fade("fadein",begintime,5f,true));
		
		
		begintime+=8; //tempo suono piu uno!!
		
		//Eliminazioen allegrucci --> guardie
		foreach(GameObject item in ToDestroyList)
		{
			// Objects are destroyed 0.01 s before the camera move begins at 8.1 s. They are looked
			// up by name.
			states.Add(new CutSceneState_destroy(item.name,begintime-0.01f,0f));
		}
		
		
		//Camera
		states.Add(new CutSceneState_movecamera(string.Empty,begintime+0.1f,8,true,new Vector3(4.182609f,1.525288f,-10.0f)));
		
		
		begintime+=10;
		++begintime;
		//fadeOut
		states.Add(new CutSceneState_fade("fade",begintime-3,5f,false));
		// Time line: the camera moves from 8.1 to 16.1, the fade-out starts at 16 and the final
		// fade-in at 22.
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
	    HOEngine.CS08_unlocked=true;
        PlayerPrefs.SetString("CS08_unlocked", "true");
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
