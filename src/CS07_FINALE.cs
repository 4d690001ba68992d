/*
 * Plays the closing scene. Awake records the end of the game, loads the dialogue lines stored
 * under ACT07_DL03 and schedules fadeObj toggles on named scene objects for blinking, arm and head
 * swaps and mouth movement, plus one animation action, the full dialogue and a closing fade. Every
 * start time is the running begintime plus an offset, so a change to begintime moves every state
 * added after it. Start hides the GUI and saves an unlock flag, and the reader runs until Play
 * returns false, when the next level loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class CS07_FINALE: MonoBehaviour
{
	XMLReader _xmlReader;
	
	CutSceneUtility _utility;
	//CutScenes reader
	public CutSceneReader reader;
	
	//lista dialoghi
	List<fraseDialogo> ListaDialoghiCS;
	
    public int idxSceneList = -1;

	void Awake()
	{

        // This call is in Awake, so it runs as soon as this object loads, before any state of the
        // cutscene has played.
        HOEngine.SaveEndGame();
		//reading XML
		_xmlReader = GameObject.Find("XMLReader").GetComponent<XMLReader>();
		
		//loading dialogues			
		ListaDialoghiCS = _xmlReader.LoadCSDialogueXml("ACT07_DL03");
		
		//inizializzazione del tool di utility
		CutSceneUtility utility = new CutSceneUtility();
		
		//tempo
		float begintime = 0;
		
		//lista delle azioni
		List<CutSceneState> states = new List<CutSceneState>();
	
		//fadein
		states.Add(new CutSceneState_fade("fadein", begintime, 5f, true));
		
		//Starting open Eyes
		states.Add(new CutSceneState_fadeObj("AUGUST_Eyes", begintime + 2f, 0.1f, false, false)); //apre
		// begintime is still 0, so every blink time in this block is absolute: August at 2, 7, 13
		// and 14 s and Sophia at 10, 13 and 17 s, each toggled back 0.1 s later.
		states.Add(new CutSceneState_fadeObj("AUGUST_Eyes", begintime + 2.1f, 0.1f, true, false)); //chiude 

		states.Add(new CutSceneState_fadeObj("AUGUST_Eyes", begintime + 7f, 0.1f, false, false)); //apre
		states.Add(new CutSceneState_fadeObj("AUGUST_Eyes", begintime + 7.1f, 0.1f, true, false)); //chiude 

		states.Add(new CutSceneState_fadeObj("AUGUST_Eyes", begintime + 13f, 0.1f, false, false)); //apre 2
		states.Add(new CutSceneState_fadeObj("AUGUST_Eyes", begintime + 13.1f, 0.1f, true, false)); // chiude
		states.Add(new CutSceneState_fadeObj("AUGUST_Eyes", begintime + 14f, 0.1f, false, false)); //apre 3
		states.Add(new CutSceneState_fadeObj("AUGUST_Eyes", begintime + 14.1f, 0.1f, true, false)); // chiude

		states.Add(new CutSceneState_fadeObj("SOPHIA_Eyes", begintime + 10f, 0.1f, false, false)); // apre
		states.Add(new CutSceneState_fadeObj("SOPHIA_Eyes", begintime + 10.1f, 0.1f, true, false)); //chiude

		states.Add(new CutSceneState_fadeObj("SOPHIA_Eyes", begintime + 13f, 0.1f, false, false)); //apre 2
		states.Add(new CutSceneState_fadeObj("SOPHIA_Eyes", begintime + 13.1f, 0.1f, true, false)); // chiude

		states.Add(new CutSceneState_fadeObj("SOPHIA_Eyes", begintime + 17f, 0.1f, false, false)); //apre 3
		states.Add(new CutSceneState_fadeObj("SOPHIA_Eyes", begintime + 17.1f, 0.1f, true, false)); // chiude

		//end open

		begintime += 5f;

		//Tolgo braccio a August
		states.Add(new CutSceneState_fadeObj("AUGUST_BraccioSx01", begintime, 1f, true, false));
		// This state has the same start and duration as the line above but the opposite flag, so
		// Sx01 and Sx02 switch over together at begintime 5.
		states.Add(new CutSceneState_fadeObj("AUGUST_BraccioSx02", begintime, 1f, false, false));

		
		begintime += 1.5f;

		//Tolgo braccio finto e faccio vedere aumgust got gloon
		states.Add(new CutSceneState_fadeObj("AUGUST_BraccioSx02", begintime, 1f, true, false));
		// At 6.5 s Sx02 gets the same flag Sx01 got at 5 and Sx03 takes over, while the two Sophia
		// head objects switch at the same moment.
		states.Add(new CutSceneState_fadeObj("AUGUST_BraccioSx03", begintime, 1f, false, false));

		states.Add(new CutSceneState_fadeObj("SOPHIA_TestaMascherata", begintime, 1f, true, false));
		states.Add(new CutSceneState_fadeObj("SOPHIA_TestaVolto", begintime, 1f, false, false));
		

		begintime += 1.5f;


		//trasfromazioni
		states.Add(new CutSceneState_fadeObj("AUGUST_BraccioSx03", begintime, 1f, true, false));
		// At 8 s Sx01 gets back the flag it lost at 5, closing the cycle 01, 02, 03, 01.
		states.Add(new CutSceneState_fadeObj("AUGUST_BraccioSx01", begintime, 1f, false, false));

		// No later state in this list gives SOPHIA_MascheraTolta the opposite flag, so it keeps
		// the state set at 8 s.
		states.Add(new CutSceneState_fadeObj("SOPHIA_MascheraTolta", begintime, 1f, false, false));
		

		++begintime;


		// begintime is 9 here, and the action on Lacrima lasts 1 s; the next increment makes the
		// mouth movements start at 10.
		states.Add(new CutSceneState_action("Lacrima", begintime, 1f, "anim"));
		++begintime;

		
		//Lipsinc Sophia 
		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+0, 0.15f, false, false));
		// Each mouth movement is a pair on the same object, first with flag false and then with
		// flag true a few tenths of a second later; with begintime at 10, this first Sophia group
		// runs from 10 to 11.85 s.
		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+0.45f, 0.15f, true, false));

		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+0.75f, 0.25f, false, false));
		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+1.1f, 0.25f, true, false));

		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+1.50f, 0.15f, false, false));
		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+1.85f, 0.15f, true, false));

		// August's first pairs run from 13.5 to 14.3 s, after Sophia's group ends at 11.85 s and
		// before her next one starts at 16.5 s.
		states.Add(new CutSceneState_fadeObj("AUGUST_Talk", begintime+3.5f, 0.15f, false, false));
		states.Add(new CutSceneState_fadeObj("AUGUST_Talk", begintime+3.85f, 0.15f, true, false));

		states.Add(new CutSceneState_fadeObj("AUGUST_Talk", begintime+4f, 0.2f, false, false));
		states.Add(new CutSceneState_fadeObj("AUGUST_Talk", begintime+4.3f, 0.2f, true, false));

		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+6.5f, 0.15f, false, false));
		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+6.75f, 0.15f, true, false));

		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+7f, 0.25f, false, false));
		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+7.3f, 0.25f, true, false));

		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+7.6f, 0.15f, false, false));
		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+7.85f, 0.15f, true, false));

		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+8f, 0.25f, false, false));
		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+8.3f, 0.25f, true, false));

		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+8.6f, 0.15f, false, false));
		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+8.85f, 0.15f, true, false));

		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+9.5f, 0.25f, false, false));
		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+9.8f, 0.25f, true, false));

		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+10.2f, 0.15f, false, false));
		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+10.5f, 0.15f, true, false));

		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+11f, 0.15f, false, false));
		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+11.35f, 0.15f, true, false));

		// This moves later offsets back: begintime becomes 9.25, so the next August pairs run from
		// 21.75 to 23.0 s instead of starting at 22.5 s.
		begintime -= 0.75f;

		states.Add(new CutSceneState_fadeObj("AUGUST_Talk", begintime+12.5f, 0.15f, false, false));
		states.Add(new CutSceneState_fadeObj("AUGUST_Talk", begintime+12.75f, 0.15f, true, false));

		states.Add(new CutSceneState_fadeObj("AUGUST_Talk", begintime+13f, 0.15f, false, false));
		states.Add(new CutSceneState_fadeObj("AUGUST_Talk", begintime+13.3f, 0.15f, true, false));

		states.Add(new CutSceneState_fadeObj("AUGUST_Talk", begintime+13.5f, 0.15f, false, false));
		states.Add(new CutSceneState_fadeObj("AUGUST_Talk", begintime+13.75f, 0.15f, true, false));

		// With begintime at 10.25, the following Sophia pairs fall at 26.25 to 27.55 s and the
		// August pairs at 28.75 to 29.45 s.
		++begintime;

		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+16f, 0.15f, false, false));
		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+16.25f, 0.15f, true, false));

		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+16.5f, 0.25f, false, false));
		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+16.8f, 0.25f, true, false));

		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+17.1f, 0.15f, false, false));
		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+17.3f, 0.15f, true, false));

		states.Add(new CutSceneState_fadeObj("AUGUST_Talk", begintime+18.5f, 0.15f, false, false));
		states.Add(new CutSceneState_fadeObj("AUGUST_Talk", begintime+18.75f, 0.15f, true, false));

		states.Add(new CutSceneState_fadeObj("AUGUST_Talk", begintime+18.9f, 0.2f, false, false));
		states.Add(new CutSceneState_fadeObj("AUGUST_Talk", begintime+19.2f, 0.2f, true, false));

		// begintime is now 12.5, so this group runs from 31.5 to 32.6 s.
		begintime += 2.25f; //end frase

		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+19f, 0.15f, false, false));
		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+19.45f, 0.15f, true, false));

		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+19.75f, 0.25f, false, false));
		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+20.1f, 0.25f, true, false));

		// With begintime at 13, the last Sophia group runs from 34 to 35.85 s.
		begintime += 0.5f; //end frase


		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+21f, 0.15f, false, false));
		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+21.45f, 0.15f, true, false));

		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+21.75f, 0.25f, false, false));
		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+22.1f, 0.25f, true, false));

		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+22.5f, 0.15f, false, false));
		states.Add(new CutSceneState_fadeObj("SOPHIA_Talk", begintime+22.85f, 0.15f, true, false));
	
		// The shifts made since begintime reached 10 add up to -0.75 + 1 + 2.25 + 0.5 - 2.5 =
		// +0.5, so the dialogue starts at 10.5 s; changing any of these shifts moves the dialogue
		// start along with every mouth pair added after that shift.
		begintime -= 2.5f;
		//dialogo
			//assegno a begintime il tempo di fine dialogo, come letta dalla CS xml.
			begintime += utility.PlayFullDialogue(begintime, ListaDialoghiCS,states);
			
			
		
		//fadeOut
		states.Add(new CutSceneState_fade("fade", begintime-6, 5f, false));
		//fadein
		states.Add(new CutSceneState_fade("fadein", begintime-1, 5f, true));
		
		//===========
		
		//inizializzazione del reader delle CS.
		reader = new CutSceneReader(states);
		
	}
	
	// Use this for initialization
	void Start () {
		// This hides the cursor object and the GUI for the length of the cutscene, then marks CS12
		// unlocked both in HOEngine and in PlayerPrefs, and saves at once so the flag persists.
		GameObject.Find("Cursor").renderer.enabled=false;
		GameObject.Find("_GUI").GetComponent<Interface>().ShowGui(false);
	    HOEngine.CS12_unlocked=true;
        PlayerPrefs.SetString("CS12_unlocked", "true");
        PlayerPrefs.Save();
        
	}
	
	// Update is called once per frame
	void Update () {
        // Play is called every frame; once it returns false, isVideoExtra decides between going
        // back to MENU and loading the next build index after LogicManager advances its scene.
        if (!reader.Play())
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
