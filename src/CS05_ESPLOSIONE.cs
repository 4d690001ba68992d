/*
 * Plays a scripted scene of timed actions. Awake loads two particle prefabs and fills a list of
 * states, each with a start time taken from the running begintime counter, and hands the list to a
 * CutSceneReader. Start hides the cursor and the GUI and stores an unlock flag in PlayerPrefs.
 * Update advances the reader every frame; once Play returns false it loads MENU when isVideoExtra
 * is set, and otherwise the next logic scene and the next build index.
 */
using UnityEngine;
using System.Collections.Generic;
public class CS05_ESPLOSIONE: MonoBehaviour
{
   	public CutSceneReader reader;
	public List<GameObject> ToDestroyList;
	
	private GameObject particlePrefab;
	private GameObject flamePrefab;
	
    public int idxSceneList = -1;

	void Awake()
	{	
		float begintime=0;
		
		//loading prefabs
		particlePrefab = Resources.Load("Prefabs/Particles/ExplosionVilla") as GameObject;
		flamePrefab = Resources.Load("Prefabs/Particles/FiammeVilla") as GameObject;
		
		
		List<CutSceneState> states = new List<CutSceneState>();
		//EFFETTI==
		
		states.Add(new CutSceneState_playSound("carAccelerating_sfx","Ferrari",begintime+0.1f,5f));
		//==========
		//fadein
		states.Add(new CutSceneState_fade("fadein",begintime,5f,true));
		// From here on begintime is 5: both explosions and their sound start at 5, the flames at
		// 6, the destroys at 7.99 and the camera move at 8.1.
		begintime+=5f;
		
			//esplosioni
			states.Add(new CutSceneState_instantiate(particlePrefab,new Vector3(4.586706f,3.848643f,-1f),begintime,0f,"Instantiate"));
			states.Add(new CutSceneState_playSound("nearExplosion_sfx","Main Camera",begintime,0f));
			states.Add(new CutSceneState_instantiate(particlePrefab,new Vector3(1.195216f,3.611835f,0f),begintime,0f,"Instantiate"));
			
			// tempo esplosioni
		
			++begintime;
			//fiamme
			states.Add(new CutSceneState_playSound("fire_sfx","Main Camera",begintime,0f));
			states.Add(new CutSceneState_instantiate(flamePrefab,new Vector3(0f,1f,2.650276f),begintime,0f,"Instantiate"));
			//casa scompare
		
			begintime+=2f;
			foreach(GameObject item in ToDestroyList)
			{
				// Only the object's name goes into the state, and the 0.01 s offset puts every
				// removal just before begintime 8, with the camera move after it.
				states.Add(new CutSceneState_destroy(item.name,begintime-0.01f,0f));
			}
			
	
			//Camera
			states.Add(new CutSceneState_movecamera(string.Empty,begintime+0.1f,8f,true,new Vector3(4.182609f,1.525288f,-10f)));
			
			
			
		
		
	
		begintime+=5f;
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
        Cursor.ShowCursor(false);
        GameObject.Find("Cursor").renderer.enabled=false;
		GameObject.Find("_GUI").GetComponent<Interface>().ShowGui(false);
	    HOEngine.CS09_unlocked=true;
        PlayerPrefs.SetString( "CS09_unlocked","true");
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
