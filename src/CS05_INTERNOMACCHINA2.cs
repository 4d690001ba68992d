using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Same pattern as the other dialogue cutscenes, but the dialogue key is fixed, so it does not
/// depend on the GameObject name.
/// </summary>
public class CS05_INTERNOMACCHINA2 : MonoBehaviour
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
		ListaDialoghiCS = _xmlReader.LoadCSDialogueXml("CS05_ESPLOSIONE");
		
		
		//inizializzazione del tool di utility
		CutSceneUtility utility = new CutSceneUtility();
		
		//tempo
		float begintime=0;
		
		//lista delle azioni
		List<CutSceneState> states = new List<CutSceneState>();
		
		//fadein
		states.Add(new CutSceneState_fade("fadein",begintime,5f,true));
		
		// The dialogue starts at 3 s, 2 s before the 5 second fade-in ends, so the first line
		// shows while the screen is still fading in.
		begintime+=3f;
		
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
        // The flag name differs from the class name. It is the key the extras menu reads.
        HOEngine.CS10_unlocked=true;
        PlayerPrefs.SetString("CS10_unlocked", "true");
        PlayerPrefs.Save();
	}
	
	// Update is called once per frame
	void Update () {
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
