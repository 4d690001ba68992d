using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Dialogue cutscene. Its lines are loaded from XML using this GameObject's name, so renaming the
/// object changes which dialogue is read.
/// </summary>
public class CS05_INTERNOMACCHINA: MonoBehaviour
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
		//reading XML
		_xmlReader = GameObject.Find("XMLReader").GetComponent<XMLReader>();
		
		//loading dialogues			
		ListaDialoghiCS = _xmlReader.LoadCSDialogueXml(gameObject.name);
		
		//inizializzazione del tool di utility
		CutSceneUtility utility = new CutSceneUtility();
		
		
		//tempo
		float begintime=0;
		
		//lista delle azioni
		List<CutSceneState> states = new List<CutSceneState>();
	
		//fadein
		states.Add(new CutSceneState_fade("fadein",begintime,5f,true));
		
		begintime+=5f;
		
		//dialogo
		//assegno a begintime il tempo di fine dialogo, come letta dalla CS xml.
		begintime+=utility.PlayFullDialogue(begintime,ListaDialoghiCS,states);
		
		
		++begintime;
		//fadeOut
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
        // The flag is set in memory and in PlayerPrefs, so both the current session and later runs
        // see the cutscene as unlocked.
        HOEngine.CS07_unlocked=true;
        PlayerPrefs.SetString("CS07_unlocked","true");
        PlayerPrefs.Save();
	}
	
	// Update is called once per frame
	void Update () {
		// Once the states are used up, go back to the menu if this was replayed from extras,
		// otherwise go to the next scene in build order.
		if(!reader.Play())
		{
            if (HOEngine.isVideoExtra == true)
                Application.LoadLevel("MENU");
            else
            {
                LogicManager.LoadNextLogicScene();
                Application.LoadLevel(Application.loadedLevel+1);
            }
			
		}
		
	}
	
}
