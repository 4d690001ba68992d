/*
 * Defines the logic model of an act, which XMLReader loads, and schedules which piece of it runs
 * next. StartAct loads the act and flattens every location and its sub-elements into
 * ActLogicElemetsList, giving each one its parent. It then loads the starting location, whose
 * LoadAmbiente runs StartByLogicPriority. That scheduler enables colliders and picks at most one
 * blocking element: a monologue, an action, a hidden-object scene or a dialogue. Finishing an
 * element (EndDialogue, EndAction, Trigger_AM_Done, a success handler) marks it done. CheckLogic
 * then applies its unlock strings through UnlockLogic and reschedules. Most state is static, and
 * currentActiveLogicElement is the shared cursor that every step reads and rewrites.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// activation is how many unlocks an element needs before it becomes active, with a default of 1.
/// activationCount counts unlocks received so far. unlockLogic lists the strings passed to
/// UnlockLogic when the element completes, and unlockItem lists inventory ids given out.
/// </summary>
public class LogicElement{
	public string id;
	public bool active;
	public bool done;
	public int activation = 1;
	public string[] unlockLogic;
	public string[] unlockItem;
	public int activationCount;
	public GameObject go;
	public string name;
	public LE_Ambiente parent;
}

public class hoObject {
	public string id;
	public string name;
	public bool hidden;
	public int number;
}
public class InventoryItem:LogicElement{

}

public class LE_HiddenObject:LogicElement{
	public string type;
	public List<hoObject> hiddenObjects;
}
public class LE_Exit:LogicElement{

}
public class LE_Minigame:LogicElement{
	public int currentState;
}
public class LE_VistaRavvicinata:LogicElement{

}
public class LE_Object:LogicElement{

}
public class LE_Trigger:LogicElement{

}
public class LE_Dialogue:LogicElement{

}
public class LE_Monologue:LogicElement{

}
public class LE_Action:LogicElement{

}

public class LE_Ambiente:LogicElement{
	public bool startingPoint;
	public List<LE_HiddenObject> hiddenObjects;
	public List<LE_Exit> exits;
	public List<LE_Minigame> minigames;
	public List<LE_VistaRavvicinata> visteRavvicinate;
	public List<LE_Object> objects;
	public List<LE_Trigger> triggers;
	public List<LE_Dialogue> dialogues;
	public List<LE_Monologue> monologues;
	public List<LE_Action> actions;
	public List<LogicElement> states;
}

/// <summary>
/// One act. startingAmbienteName is the location that StartAct loads first, and currentAmbiente is
/// the location whose lists the scheduler reads.
/// </summary>
public class Atto{
	/// <summary>
	/// Starting Ambiente
	/// </summary>
	public LE_Ambiente startingAbiente;
	public LE_Ambiente currentAmbiente;
	public string startingAmbienteName;
	public LogicElement currentActiveLogicLement;
	public List<LE_Ambiente> Ambienti;
	Dictionary<string, string> nameMap;
}

public class LogicManager : MonoBehaviour
{
	public XMLReader xmlReader;
	
	/// <summary>
	/// Static act state shared with the input and GUI scripts. Clearing currentAct makes CheckLogic
	/// and EndMonologue return early.
	/// </summary>
	public static Atto currentAct;
	public static List<LogicElement> ActLogicElemetsList;
	public static GameObject currentEnvironment;
	public static string currentEnvironmentName;
	
	/// <summary>
	/// The element being played, or the current location when nothing blocking runs. Its done flag
	/// and unlock lists drive CheckLogic.
	/// </summary>
	public static LogicElement currentActiveLogicElement;
	public static LogicElement currentActiveMonologue;
	public GameObject currentActiveLogicElementGO;
	
	public static bool daytime = true;
	public static bool givingItems = false;
	
	public Interface _interface;
	public DialogueManager _dialogueManager;
	
	bool isEndingAct = false;
	
	/// <summary>
	/// Assigned only in InstanceLogicManager. MinigameSuccess, VistaRavvicinata_Success and
	/// Trigger_AM_Done use it directly, so they rely on an earlier lookup, which LoadAmbiente
	/// performs.
	/// </summary>
	static LogicManager _instance = null;
	public static List<LogicElement> NewHintsList = null;
	
	BlurEffect blurFx;
	Hashtable blurHash;
	Hashtable blurHash2;
	
	public List<InventoryItem> InventoryItemList;
	public static List<InventoryItem> ActInventoryItemList;
	
	public GameObject helpParticle = null;
	
	/// <summary>
	/// Lazy lookup of the GameObject named "LogicManager". The result is cached for later static
	/// callers.
	/// </summary>
	public static LogicManager InstanceLogicManager()
	{
		if (_instance == null) 
		{
			_instance = GameObject.Find("LogicManager").GetComponent<LogicManager>();
		}
		
		return _instance;
	}

	void Start ()
	{
		
		NewHintsList = new List<LogicElement>();
	}

	/// <summary>
	/// Cleans up the current act before loading the next scene in build order.
	/// </summary>
	public static void StartNextLogicScene()
	{
		LoadNextLogicScene();
		Application.LoadLevel(Application.loadedLevel+1);
	}

	/// <summary>
	/// A scene with "ACT" in its name starts an act. A "CS" scene saves the act unless an extra
	/// video is playing. Audio fades in either way.
	/// </summary>
	void OnLevelWasLoaded()
	{
		if(Application.loadedLevelName.Contains("ACT"))
		{
			StartAct();
		}
		else
		if(Application.loadedLevelName.Contains("CS") && !HOEngine.isVideoExtra)		//CS Scene FInito
		{
			HOEngine.SaveAct();
		}

		Ariel.AudioFadeIn();
	}
	
	//COSE GENERALI LOAD AMBIENTE
		
	public static void LoadAmbiente(string name)
	{
		
		// Asking for the location that is already current does nothing, and the scheduler does not
		// run.
		if(currentEnvironmentName != name)
		{
			
			if(currentEnvironmentName != null)
			{
				// The previous location's hierarchy is turned off, but its root stays active, so
				// GameObject.Find can still find it by name.
				GameObject cur = GameObject.Find(currentEnvironmentName);
				cur.SetActiveRecursively(false);
				cur.active = true;
			}
			
			
			GameObject next = GameObject.Find(name);
			next.SetActiveRecursively(true);
			currentEnvironment = next;
			currentEnvironmentName = name;
			
			foreach(LE_Ambiente amb in LogicManager.currentAct.Ambienti)
			{
				if(amb.id == name)
				{
					LogicManager.currentAct.currentAmbiente = amb;
					break;
				}
			}
			
			GameObject[] items = GameObject.FindGameObjectsWithTag("Item");
			foreach(GameObject item in items)
			{
				if(item.collider == null)
					continue;
				// Any Item whose world bounds are under 0.25 on x or y gets a BoxCollider of at
				// least 0.25 by 0.25, with depth 0.2, so small items stay clickable. For example,
				// 0.1 by 0.4 becomes 0.25 by 0.4 by 0.2.
				if(item.collider.bounds.size.x < 0.25f || item.collider.bounds.size.y < 0.25f)
				{
					BoxCollider boxCol = item.GetComponent<BoxCollider>();
					if(boxCol != null)
					{
						boxCol.size = new Vector3(Mathf.Max(item.collider.bounds.size.x, 0.25f), Mathf.Max(item.collider.bounds.size.y, 0.25f), 0.2f);
					}
				}
				Debug.Log(item.collider.bounds.size.x);
			}
			
			foreach(GameObject item in items)
			{
				if(item.collider == null)
					continue;
				if(item.collider.bounds.size.x < 0.25f || item.collider.bounds.size.y < 0.25f)
				{
					BoxCollider boxCol = item.GetComponent<BoxCollider>();
					if(boxCol != null)
					{
						boxCol.size = new Vector3(Mathf.Max(item.collider.bounds.size.x, 0.25f), Mathf.Max(item.collider.bounds.size.y, 0.25f), 0.2f);
					}
				}
				Debug.Log(item.collider.bounds.size.x);
			}
			
			InputManager.currentLayer = LayerMask.NameToLayer("AM");		//Raycast Anche in Monologo
			// The location becomes the active element before scheduling, so StartByLogicPriority
			// starts from a state where nothing blocking runs.
			LogicManager.currentActiveLogicElement = LogicManager.currentAct.currentAmbiente;
     		LogicManager.InstanceLogicManager().StartByLogicPriority();
			
			
		}
		
	}
	
	public void StartByLogicPriority_Delayed()
	{
		StartCoroutine("StartByLogicPriority_Coroutine");
	}
	
	/// <summary>
	/// A scheduler pass delayed by two seconds, started by coroutine name.
	/// </summary>
	public IEnumerator StartByLogicPriority_Coroutine()
	{
		yield return new WaitForSeconds(2);		
		StartByLogicPriority();
	}
	
	/// <summary>
	/// Activates each location in turn and applies the saved state to it. This removes collected
	/// items except ITEM_KNIFE, replays done actions and triggers through OnGameContinue, turns off
	/// done trigger colliders and deletes objects already found in done hidden-object scenes. The
	/// block at the top of each pass turns off the previous location.
	/// </summary>
	public static void LoadAmbienteContinue()			//Questa funzione viene chiamata quando il gioco viene caricato con Continue da una scena cs
	{
		foreach(LE_Ambiente amb in LogicManager.currentAct.Ambienti)
		{
			if(currentEnvironmentName != null)
			{
				GameObject cur = GameObject.Find(currentEnvironmentName);
				cur.SetActiveRecursively(false);
				cur.active = true;
			}
			
			
			GameObject next = GameObject.Find(amb.id);
			next.SetActiveRecursively(true);
			currentEnvironment = next;
			currentEnvironmentName = amb.id;
			
			LogicManager.currentAct.currentAmbiente = amb;
			
			
			GameObject[] items = GameObject.FindGameObjectsWithTag("Item");
			foreach(GameObject item in items)
			{
				LogicElement itemLe = FindItemInLogic(item.name);
				if(itemLe != null)
				{
					if(itemLe.done || itemLe.active)
					{
						if(itemLe.id != "ITEM_KNIFE")
						{
							Destroy(item);
						}
					}
				}
			}
			
			foreach(LE_Action action in amb.actions) 
			{			
				if(action.done)
				{
					InstanceLogicManager().StartActionContinue(action);
				}
			}
			
			foreach(LE_Trigger trigger in amb.triggers) 
			{			
				if(trigger.done)
				{
					InstanceLogicManager().ExecuteTriggerContinue(trigger);
				}
			}
			
			GameObject[] triggers = GameObject.FindGameObjectsWithTag("Trigger");
			foreach(GameObject trgObj in triggers)
			{
				LogicElement triggerLe = FindLeInLogic(trgObj.name);
				if(triggerLe!=null && triggerLe.done)
				{
					trgObj.GetComponent<Trigger_AM>().enabled = false;
					if(trgObj.collider != null)
					{
						trgObj.collider.enabled = false;
					}
				}
			}
			
			GameObject[] mgTriggers = GameObject.FindGameObjectsWithTag("MgTrigger");
			foreach(GameObject trgObj in mgTriggers)
			{
				LogicElement triggerLe = FindLeInLogic(trgObj.name);
				if(triggerLe!=null && triggerLe.done)
				{
					if(trgObj.collider != null)
					{
						trgObj.collider.enabled = false;
					}
				}
			}
			
			GameObject[] vrTriggers = GameObject.FindGameObjectsWithTag("VrTrigger");
			foreach(GameObject trgObj in vrTriggers)
			{
				LogicElement triggerLe = FindLeInLogic(trgObj.name);
				if(triggerLe!=null && triggerLe.done)
				{
					if(trgObj.collider != null)
					{
						trgObj.collider.enabled = false;
					}
				}
			}
			
			//DISABLE DONE HO
			
			GameObject go = null;
			foreach(LE_HiddenObject ho in currentAct.currentAmbiente.hiddenObjects)
			{
				List<string> hotarget = GameObject.Find("XMLReader").GetComponent<XMLReader>().LoadHiddenobjectXmlContinue(ho.id);
				if(ho.done)
				{
					Debug.Log(ho.id);
					foreach(string str in hotarget)
					{
						go = GameObject.Find(str);
						if(go!=null)
						{
							Destroy(go);
						}
					}
				}
			}
		}
		// After the loop the last location is turned off and the name is cleared, so the
		// LoadAmbiente call in StartAct always switches to the starting location.
		if(currentEnvironmentName != null)
		{
			GameObject cur = GameObject.Find(currentEnvironmentName);
			cur.SetActiveRecursively(false);
			cur.active = true;
		}
		
		currentEnvironmentName = null;
	}
	
	/// <summary>
	/// Linear search that returns the first element with this id. Because StartAct adds each
	/// location before its children, a location shadows a child with the same id.
	/// </summary>
	public static LogicElement FindLeInLogic(string leId)
	{
		foreach(LogicElement le in ActLogicElemetsList)
		{
			if(le.id == leId)
			{
				return le;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Exit ids join two location ids with "To". For an id such as "AMB01ToAMB02",
	/// FindLeCurrentExitsInLogic("AMB01") matches it as an exit from that location, and
	/// FindLeNextExitsInLogic("AMB02") as an exit into it. This method matches either side.
	/// </summary>
	public static List<LogicElement> FindLeExitsInLogic(string leId)
	{
		List<LogicElement> ret = new List<LogicElement>();
		foreach(LogicElement le in ActLogicElemetsList)
		{
			if(le.id.Contains(leId) && le.id.Contains("To"))
			{
				ret.Add(le);
			}
		}
		return ret;
	}
	
	public static List<LogicElement> FindLeCurrentExitsInLogic(string leId)
	{
		Debug.Log("Searching exit from "+leId+"To");
		List<LogicElement> ret = new List<LogicElement>();
		foreach(LogicElement le in ActLogicElemetsList)
		{
			if(le.id.Contains(leId+"To"))
			{
				Debug.Log("Founded exit "+le.id);
				ret.Add(le);
			}
		}
		return ret;
	}
	
	public static List<LogicElement> FindLeNextExitsInLogic(string leId)
	{
		List<LogicElement> ret = new List<LogicElement>();
		foreach(LogicElement le in ActLogicElemetsList)
		{
			if(le.id.Contains("To"+leId))
			{
				ret.Add(le);
			}
		}
		return ret;
	}
	
	public static LogicElement FindItemInLogic(string leId)
	{
		foreach(LogicElement le in ActInventoryItemList)
		{
			if(le.id == leId)
			{
				return le;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Checks the GUI inventory objects by name, not the logic list. It returns false while the
	/// inventory is not built.
	/// </summary>
	public bool FindItemIninventory(string leId)
	{
		if(Interface.InventoryItemsObjs == null)
			return false;
		
		foreach(GameObject le in Interface.InventoryItemsObjs)
		{
			if(le.name == leId)
			{
				return true;
			}
		}
		return false;
	}
	
	//Hack for runtime logic add
	
	public static void AddLeInLogic(string _id, bool _active = false, bool _done = false, string[] _unlockLogic = null, string[] _unlockItem = null)
	{
		LogicElement le = new LogicElement();
		le.id = _id;
		le.active = _active;
		le.done = _done;
		le.unlockLogic = _unlockLogic;
		le.unlockItem = _unlockItem;
		
		ActLogicElemetsList.Add(le);
		currentAct.currentAmbiente.states.Add(FindLeInLogic(le.id));
		
	}
	
	public static void AddLeInLogic(LogicElement le)
	{
		ActLogicElemetsList.Add(le);
		currentAct.currentAmbiente.states.Add(FindLeInLogic(le.id));
	}
	
	//HACK: Enable RC because of trigger not enabled
	
	public IEnumerator EnableRaycastDelayed()
	{
		yield return new WaitForSeconds(1);
		InputManager.raycastEnabled = true;
	}
	
	/// <summary>
	/// Keeps the hint in memory and appends one line, `&lt;hint id="..." parent="..."&gt;`, to
	/// NewHints.xml under the data path.
	/// </summary>
	public void SaveNewHint(LogicElement le)
	{
		NewHintsList.Add(le);
		
		Debug.Log("Save New Hint"+Application.loadedLevelName);
		
		string filename = Application.dataPath+"/NewHints.xml";
		string text = "<hint id=\""+le.id+"\" parent=\""+currentAct.currentAmbiente.id+"\">\n";
		System.IO.File.AppendAllText(filename, text, System.Text.Encoding.UTF8);
	}
	
	//Metodo principale per iniziare qualpiasi LE
	//Al primo Load va invocato manualmente per iniziare logica, poi lui stesso carica il LogicElement per priorità
 	public void StartByLogicPriority()
	{
	
		Debug.Log("StartByLogicPriority");
		
		// Each pass begins by restoring input and the camera. A blocking element found below turns
		// input off again.
		InputManager.raycastEnabled = true;
		Cursor.SetCursorType(Cursor.CursorType.DEFAULT);
		
		Camera.main.GetComponent<CameraZoomPinch>().ResetCamera();
		
		GameObject toActivate;
		
		// Exit colliders follow the active flag alone. Minigames and close-ups also need done to
		// be false.
		for(int i=0; i<currentAct.currentAmbiente.exits.Count; i++)
		{
			toActivate = GameObject.Find(currentAct.currentAmbiente.exits[i].id);
			if(toActivate != null)
			{
				toActivate.collider.enabled = currentAct.currentAmbiente.exits[i].active;
			}
			
		}
	
			
		
					
		for(int i=0; i<currentAct.currentAmbiente.minigames.Count; i++)
		{
			toActivate = GameObject.Find(currentAct.currentAmbiente.minigames[i].id);
			if(toActivate != null)
			{
				toActivate.collider.enabled = currentAct.currentAmbiente.minigames[i].active && !currentAct.currentAmbiente.minigames[i].done;
			}
		}
		
		for(int i=0; i<currentAct.currentAmbiente.visteRavvicinate.Count; i++)
		{
			// Close-up ids are the location id and the object name joined by "_". Part [1] is the
			// scene object, so "AMB01_Desk" looks up "Desk".
			toActivate = GameObject.Find(currentAct.currentAmbiente.visteRavvicinate[i].id.Split("_".ToCharArray())[1]);
			if(toActivate != null)
			{
				toActivate.collider.enabled = currentAct.currentAmbiente.visteRavvicinate[i].active && !currentAct.currentAmbiente.visteRavvicinate[i].done;
			}
		}
		
		// One pending monologue is started per call and set inactive so the next call does not start
		// it again. Any other pending monologue waits for the next call.
		for(int i=0; i<currentAct.currentAmbiente.monologues.Count; i++)
		{
			if(!currentAct.currentAmbiente.monologues[i].done && currentAct.currentAmbiente.monologues[i].active && currentAct.currentAmbiente.monologues[i] != currentActiveMonologue )
			{
				InputManager.raycastEnabled = false;	//Disabilitiamo raycast monologo
				_interface.ShowGui(false);
				currentActiveMonologue = currentAct.currentAmbiente.monologues[i];
				currentAct.currentAmbiente.monologues[i].active = false;
				GameObject.Find("LogicManager").GetComponent<LogicManager>().LoadMonologueNonStatic();
				
				StopCoroutine("EnableRaycastDelayed");
				break;
			}
		}
		
		// Every active, unfinished trigger is executed, not only the first. Triggers do not end
		// the pass.
		for(int i=0; i<currentAct.currentAmbiente.triggers.Count; i++)
		{
			if(currentAct.currentAmbiente.triggers[i].active && !currentAct.currentAmbiente.triggers[i].done)
			{
				GameObject.Find("LogicManager").GetComponent<LogicManager>().ExecuteTrigger(currentAct.currentAmbiente.triggers[i]);
			}
		}
		
		// Priority among blocking elements is action, then hidden-object scene, then dialogue. The
		// first one found is set inactive, so the next pass does not start it again, and it is
		// started after a delay. The method then returns, leaving the layer and active element to
		// that element.
		for(int i=0; i<currentAct.currentAmbiente.actions.Count; i++)
		{
			if(!currentAct.currentAmbiente.actions[i].done && currentAct.currentAmbiente.actions[i].active)
			{
				currentAct.currentAmbiente.actions[i].active = false;
				currentActiveLogicElement = currentAct.currentAmbiente.actions[i];
				InputManager.currentLayer = LayerMask.NameToLayer("DL");
				_interface.ShowGui(false);
				GameObject.Find("LogicManager").GetComponent<LogicManager>().LoadAction();
				
				return;
			}
		}
		
		for(int i=0; i<currentAct.currentAmbiente.hiddenObjects.Count; i++)
		{
			// Unlike actions and dialogues, the hidden-object scene is not set inactive here.
			// StartHiddenObject picks it again by its flags.
			if(currentAct.currentAmbiente.hiddenObjects[i].active && !currentAct.currentAmbiente.hiddenObjects[i].done)
			{
				Debug.Log("OpenHo");
				Interface.EnableGuiRaycast(false);
				InputManager.currentLayer = LayerMask.NameToLayer("HO");
				GameObject.Find("LogicManager").GetComponent<LogicManager>().LoadAmbienteNonStatic();
				
				return;
			}
		}
		
		for(int i=0; i<currentAct.currentAmbiente.dialogues.Count; i++)
		{
			if(!currentAct.currentAmbiente.dialogues[i].done && currentAct.currentAmbiente.dialogues[i].active)
			{
				currentAct.currentAmbiente.dialogues[i].active = false;
				currentActiveLogicElement = currentAct.currentAmbiente.dialogues[i];
				_interface.ShowGui(false);
				InputManager.currentLayer = LayerMask.NameToLayer("DL");
				GameObject.Find("LogicManager").GetComponent<LogicManager>().LoadDialogueNonStatic();
				
				return;
			}
		} 
		
		if(!_dialogueManager.isDialogueActive || !_dialogueManager.isMonologueActive)
		{
			InputManager.currentLayer = LayerMask.NameToLayer("AM");		//Anch in monologo
		}
		
		// Reached only when no action, hidden-object scene or dialogue was started. The location
		// then becomes the active element again.
		if(currentAct != null && currentAct.currentAmbiente != null)
		{
			currentActiveLogicElement = currentAct.currentAmbiente;
		}
	}
	
	/// <summary>
	/// Runs the scene trigger only if its Trigger_AM component is enabled. A missing object is
	/// skipped, but the element stays active.
	/// </summary>
	public void ExecuteTrigger(LE_Trigger trigger)
	{
		currentActiveLogicElement = trigger;
		GameObject trigGO = GameObject.Find(currentActiveLogicElement.id);
		if(trigGO != null)
		{
			Trigger_AM triggerScript = trigGO.GetComponent<Trigger_AM>();
			if(triggerScript.enabled)
			{
				triggerScript.Execute();
			}	
		}
	}
	
	/// <summary>
	/// Used when a saved game is continued. It re-enables the component and lets it restore its
	/// finished state without executing it again.
	/// </summary>
	public void ExecuteTriggerContinue(LE_Trigger trigger)
	{
		currentActiveLogicElement = trigger;
		GameObject trigGO = GameObject.Find(currentActiveLogicElement.id);
		if(trigGO != null)
		{
			trigGO.GetComponent<Trigger_AM>().enabled = true;
			trigGO.GetComponent<Trigger_AM>().OnGameContinue();
		}
	}
	
	/// <summary>
	/// These wrappers exist so static or non-MonoBehaviour callers can start the delayed coroutines
	/// below.
	/// </summary>
	public void LoadDialogueNonStatic()
	{
		StartCoroutine(LoadDialoguDelayed());
	}
	
	public void LoadMonologueNonStatic()
	{
		StartCoroutine(LoadMonologueDelayed());
	}
	
	public void LoadAction()
	{
		StartCoroutine(LoadActionDelayed());
	}
	
	public IEnumerator LoadActionDelayed()
	{
		// The element the scheduler selected is made active again after the wait: a later pass may
		// have set the location active in between.
		LogicElement action = currentActiveLogicElement;
		yield return new WaitForSeconds(1);
		currentActiveLogicElement = action;
		GameObject.Find("LogicManager").GetComponent<LogicManager>().StartAction();
	}
	
	public IEnumerator LoadDialoguDelayed()
	{
		// Input stays off through the wait. The dialogue chosen by the scheduler is put back as
		// the active element after the wait.
		InputManager.raycastEnabled = false;
		LogicElement dialogue = currentActiveLogicElement;
		yield return new WaitForSeconds(1);
		currentActiveLogicElement = dialogue;
		GameObject.Find("LogicManager").GetComponent<LogicManager>().StartDialogue();
	}
	
	/// <summary>
	/// Unlike the dialogue and action loaders, this one does not touch the active element.
	/// StartMonologue reads currentActiveMonologue.
	/// </summary>
	public IEnumerator LoadMonologueDelayed()
	{
		InputManager.raycastEnabled = false;
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("LogicManager").GetComponent<LogicManager>().StartMonologue();
	}
	
	public void LoadAmbienteNonStatic()
	{
		StartCoroutine(LoadAmbienteDelayed());
	}
	
	public IEnumerator LoadAmbienteDelayed()
	{
		// GUI raycasting stays off while the hidden-object scene opens after one second.
		Interface.EnableGuiRaycast(false);
		yield return new WaitForSeconds(1);
		GameObject.Find("LogicManager").GetComponent<LogicManager>().StartHiddenObject();
	}
	
	/// <summary>
	/// Stops every iTween, destroys the GUI instance immediately and stops the voice track.
	/// Clearing currentAct makes pending logic callbacks return early.
	/// </summary>
	public static void LoadNextLogicScene()
	{
		iTween.Stop();
		
		//Destroy GUI
		DestroyImmediate(GameObject.Find("_GUI").GetComponent<Interface>().guiInstance);
		
		GameObject voice = GameObject.Find("VoiceSound");
		if(voice.audio != null)
		{
			voice.audio.Stop();
		}
		
		currentAct = null;
    }

	//FUNZIONI ACT
	public void StartAct()
	{		
		
		//Load ACT from XML
		if(HOEngine.isLoadingAct)
		{
			currentAct = xmlReader.LoadContinueActXml(Application.loadedLevelName);
			
			xmlReader.LoadContinueItemsXml();
		}
		else
		{
			currentAct = xmlReader.LoadActXml(Application.loadedLevelName);
			
			xmlReader.LoadItemsXml();
		}
		
		xmlReader.LoadHintsXml(Application.loadedLevelName);
		xmlReader.LoadMonologueXml();
		xmlReader.LoadNamesXml(Application.loadedLevelName);
		
		// The flat list is rebuilt for each act. Every sub-element gets its parent location, and
		// optional runtime states are included.
		ActLogicElemetsList = new List<LogicElement>();
		
		currentActiveMonologue = null;
		//Add SubeElements
		foreach(LE_Ambiente ambiente in currentAct.Ambienti)
		{
			ActLogicElemetsList.Add(ambiente);
			foreach(LE_Dialogue dia in ambiente.dialogues)
			{
				dia.parent = ambiente;
				ActLogicElemetsList.Add(dia);
			}
			foreach(LE_Exit exit in ambiente.exits)
			{
				exit.parent = ambiente;
				ActLogicElemetsList.Add(exit);
			}
			foreach(LE_HiddenObject hiddenObject in ambiente.hiddenObjects)
			{
				hiddenObject.parent = ambiente;
				ActLogicElemetsList.Add(hiddenObject);
			}
			foreach(LE_Minigame minigame in ambiente.minigames)
			{
				minigame.parent = ambiente;
				ActLogicElemetsList.Add(minigame);
			}
			foreach(LE_Monologue monologue in ambiente.monologues)
			{
				monologue.parent = ambiente;
				ActLogicElemetsList.Add(monologue);
			}
			foreach(LE_Object sceneObject in ambiente.objects)
			{
				sceneObject.parent = ambiente;
				ActLogicElemetsList.Add(sceneObject);
			}
			foreach(LE_Trigger trigger in ambiente.triggers)
			{
				trigger.parent = ambiente;
				ActLogicElemetsList.Add(trigger);
			}
			foreach(LE_VistaRavvicinata vista in ambiente.visteRavvicinate)
			{
				vista.parent = ambiente;
				ActLogicElemetsList.Add(vista);
			}
			foreach(LE_Action action in ambiente.actions)
			{
				action.parent = ambiente;
				ActLogicElemetsList.Add(action);
			}
			if(ambiente.states!=null)
			{
				foreach(LogicElement le in ambiente.states)
				{
					le.parent = ambiente;
					ActLogicElemetsList.Add(le);
				}
			}
			
			
		}
		
		currentEnvironmentName = null;
		
		//Init Interfaccia
		
		_interface.InitGui();
		Interface.EnableGuiRaycast(true);
		
		//Init Inventario		
		Interface.InitInventory();
		
		
		//Play Music
		
		string macro = Application.loadedLevelName.Substring(0, 5);	//Prendiamo gli indici relativi all'atto
		
		if(macro == "ACT00")
			macro = "ACT06";
		
		Ariel.Play(macro, Ariel.SoundType.BACK, "Ariel", true, false);
		
		
		//Stop Bloom			
		BloomAndLensFlares bloom = Camera.main.GetComponent<BloomAndLensFlares>();
		if(bloom != null)
			bloom.enabled = false;
		
		Bloom bloom2 = Camera.main.GetComponent<Bloom>();
		if(bloom2 != null)
			bloom2.enabled = false;
		
		//ATTACH CAM zum
		
		Camera.main.gameObject.AddComponent<CameraZoomPinch>();
		
		//GAMMA CORRECTION OPTION
		if(HOEngine.gammaCorrection != 0.5f)
		{
			GammaCorrection gammaCorrection = Camera.main.gameObject.AddComponent<GammaCorrection>();
			gammaCorrection.color = new Color(HOEngine.gammaCorrection, HOEngine.gammaCorrection, HOEngine.gammaCorrection, 0.0f);
			gammaCorrection.overlayShader = Shader.Find("Hidden/GammaCorrectionOverlay");
			if(HOEngine.gammaCorrection < 0.5f)
			{
				gammaCorrection.blendMode = GammaCorrection.OverlayBlendMode.HardLight;
				gammaCorrection.color = new Color(0.75f + (HOEngine.gammaCorrection/2), 0.75f + (HOEngine.gammaCorrection/2), 0.75f + (HOEngine.gammaCorrection/2), 0.0f);
			}
			else
			{
				gammaCorrection.blendMode = GammaCorrection.OverlayBlendMode.Soft;
				gammaCorrection.color = new Color(0.5f - (HOEngine.gammaCorrection/2), 0.5f - (HOEngine.gammaCorrection/2), 0.5f - (HOEngine.gammaCorrection/2), 0.0f);
			}
			
			
		}
		
		//LOAD ANTE FROM CONTINUE LOAD
		if(HOEngine.isLoadingAct)
		{
			LoadAmbienteContinue();
		}
		
		//Init Logica
		LoadAmbiente(currentAct.startingAmbienteName);
		
		// A fresh act is saved once its start is loaded. The loading flag is cleared at the end,
		// so Trigger_AM_Done acts normally again.
		if(!HOEngine.isLoadingAct)
		{
			HOEngine.SaveAct();
		}
		HOEngine.isLoadingAct = false;
	}
	
	public void StartCutscene()
	{
		
	}
	
	/// <summary>
	/// Opens the first active, unfinished hidden-object scene that is not already the active
	/// element. It loads that scene's XML and opens the GUI list for its type: "object", "profile"
	/// or "mask". Any other type sets the layer but opens no list.
	/// </summary>
	public void StartHiddenObject()
	{
		
		for(int i=0; i<currentAct.currentAmbiente.hiddenObjects.Count; i++)
		{
			if(currentAct.currentAmbiente.hiddenObjects[i].active && !currentAct.currentAmbiente.hiddenObjects[i].done && currentAct.currentAmbiente.hiddenObjects[i] != currentActiveLogicElement)
			{	
				if(currentAct.currentAmbiente.hiddenObjects.Count == 0|| currentAct.currentAmbiente.hiddenObjects[i].done)
				{
					return;
				}
				
				if(currentActiveLogicElement != currentAct.currentAmbiente.hiddenObjects[i])
				{
					currentActiveLogicElement = currentAct.currentAmbiente.hiddenObjects[i];
				}
				//Load HO xml
				xmlReader.LoadHiddenobjectXml(currentActiveLogicElement.id);
				Debug.Log(currentActiveLogicElement.id);
				InputManager.currentLayer = LayerMask.NameToLayer("HO");
				
				//Open HO
				if(currentAct.currentAmbiente.hiddenObjects[i].type == "object")
				{
					HOEngine.currentHiddenObjectType = HiddenObjectType.HO;
					_interface.OpenHOList();
				}
				else if(currentAct.currentAmbiente.hiddenObjects[i].type == "profile")
				{
					HOEngine.currentHiddenObjectType = HiddenObjectType.HP;
					_interface.OpenHPList();
				}
				else if(currentAct.currentAmbiente.hiddenObjects[i].type == "mask")
				{
					HOEngine.currentHiddenObjectType = HiddenObjectType.HM;
					_interface.OpenHMList();
				}
				break;
			}
		}
	}
	
	public void EndHiddenObject()
	{
		_interface.CloseHOList();
	}
	
	public void EndHiddenProfile()
	{
		_interface.CloseHPList();
	}
	
	public void EndHiddenMask()
	{
		_interface.CloseHMList();
	}
	
	/// <summary>
	/// A close-up that exists but is inactive or done is refused. When it is accepted, the VR layer
	/// is set and the camera zoom is reset before the GUI opens.
	/// </summary>
	public void StartVistaRavvicinata(string name)
	{
		string vrID = currentAct.currentAmbiente.id+"_"+name;
		foreach(LE_VistaRavvicinata vista in currentAct.currentAmbiente.visteRavvicinate)
		{
			if(vista.id == vrID)
			{
				if(vista.active && !vista.done)
				{
					currentActiveLogicElement = vista;
				}
				else
				{
					return;
				}
			}
		}
		
		
		InputManager.currentLayer = LayerMask.NameToLayer("VR");
		Camera.main.GetComponent<CameraZoomPinch>().ResetCameraInstant();
		_interface.OpenVistaRavvicinata(vrID);
		
	}
	
	
	public static void VistaRavvicinata_Success(string name)
	{
		Ariel.Play("vistaSuccess_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		
		// Items are given before the close-up is marked done. An item with unlocks runs the
		// scheduler, which makes the location active, so the close-up (its id is name) is made
		// active again here and after the wait.
		currentActiveLogicElement = FindLeInLogic(name);
		if(currentActiveLogicElement.unlockItem!=null)
		{
			foreach(string item in currentActiveLogicElement.unlockItem)
			{
				_instance.GiveItem(item);
			}
		}
		
		_instance.OnVistaRavvicinataSuccess(name);
		
		
		GameObject.Find(name.Split(new char[]{'_'})[1]).collider.enabled = false;
	}
	
	/// <summary>
	/// Input is off for two seconds. Then OnVistaRavvicinataDelayed marks the close-up done and
	/// inactive and closes its GUI.
	/// </summary>
	public void OnVistaRavvicinataSuccess(string name)
	{
		InputManager.raycastEnabled = false;
		StartCoroutine(OnVistaRavvicinataDelayed(name));
	}
	
	public IEnumerator OnVistaRavvicinataDelayed(string name)
	{
		yield return new WaitForSeconds(2);
		currentActiveLogicElement = FindLeInLogic(name);
		currentActiveLogicElement.active = false;
		currentActiveLogicElement.done = true;
		InputManager.raycastEnabled = true;
		GameObject.Find("_GUI").GetComponent<Interface>().CloseVistaRavvicinata(name);
	}
	
	
	/// <summary>
	/// Starts the first unfinished, active minigame in the current location. With none, nothing
	/// happens and the layer is unchanged.
	/// </summary>
	public void StartMinigame()
	{
		foreach(LE_Minigame minigame in currentAct.currentAmbiente.minigames)
		{
			if(!minigame.done && minigame.active)
			{
				currentActiveLogicElement = minigame;
				InputManager.currentLayer.value = LayerMask.NameToLayer("MG");
				Camera.main.GetComponent<CameraZoomPinch>().ResetCameraInstant();
				_interface.OpenMinigame();
				break;
			}
		}
	}
	
	//Give Item
	public void GiveItem(GameObject _item)
	{
		Debug.Log("Give Item: "+_item.name);
		_interface.GiveItem(_item);
		LogicElement le = FindLeInLogic(_item.name);
		LogicElement itemLE = FindItemInLogic(_item.name);
		itemLE.active = true;
		if(le!=null && le.unlockLogic != null)
		{
			foreach(string unlock in le.unlockLogic)
			{
				UnlockLogic(unlock);
			}
		
			StartByLogicPriority();
		}
	}
	
	//Give Item
	public void GiveItem(string _item)
	{
		Debug.Log("Give Item: "+_item);
		_interface.GiveItem(_item);
		LogicElement le = FindLeInLogic(_item);
		LogicElement itemLE = FindItemInLogic(_item);
		
		itemLE.active = true;
		if(le!=null && le.unlockLogic != null)
		{
			foreach(string unlock in le.unlockLogic)
			{
				UnlockLogic(unlock);
			}
		
			StartByLogicPriority();
		}
	}
	
	public void GiveItemSuccess(GameObject _item)
	{
		
	}
	
	public void Trigger_AM_Done()
	{
		
		// While a continued game is loading, no items are handed out, no unlocks are applied and the
		// scheduler is not run: the save already holds their results.
		if(!HOEngine.isLoadingAct)
		{
			// The trigger is done before its items are given, so a scheduler pass that an item with
			// unlocks runs does not execute it again, and it is made active again for CheckLogic.
			LogicElement trigger = currentActiveLogicElement;
			currentActiveLogicElement.active = false;
			currentActiveLogicElement.done = true;
			if(currentActiveLogicElement.unlockItem!=null)
			{
				foreach(string item in currentActiveLogicElement.unlockItem)
				{
					_instance.GiveItem(item);
				}
			}
			
			currentActiveLogicElement = trigger;
			CheckLogic();
		}
		else
		{
			currentActiveLogicElement.active = false;
			currentActiveLogicElement.done = true;
		}
		
	}
	
	public static void MinigameSuccess()
	{
		Ariel.Play("minigameSuccess_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		
		// An item with unlocks runs the scheduler, which makes the location active: the minigame
		// is made active again after the items and after the wait.
		LogicElement minigame = currentActiveLogicElement;
		if(currentActiveLogicElement.unlockItem!=null)
		{
			foreach(string item in currentActiveLogicElement.unlockItem)
			{
				_instance.GiveItem(item);
			}
		}
		currentActiveLogicElement = minigame;
		
		GameObject minigGO = GameObject.Find(currentActiveLogicElement.id);
		if(minigGO != null && minigGO.collider != null)
		{
			minigGO.collider.enabled = false;
		}
		
		_instance.OnMinigameSuccess();
	}
	
	public void OnMinigameSuccess()
	{
		InputManager.raycastEnabled = false;
		StartCoroutine(OnMinigameSuccessDelayed());
	}
	
	/// <summary>
	/// The minigame is captured before the wait and made active again after it, because a scheduler
	/// pass during the two seconds may replace it. It is marked done only when its GUI closes.
	/// </summary>
	public IEnumerator OnMinigameSuccessDelayed()
	{
		LogicElement minigame = currentActiveLogicElement;
		yield return new WaitForSeconds(2);
		currentActiveLogicElement = minigame;
		Debug.Log(currentActiveLogicElement.id+" .done = true");
		currentActiveLogicElement.done = true;
		InputManager.raycastEnabled = true;
		GameObject.Find("_GUI").GetComponent<Interface>().CloseMinigame();
	}
	
	//DIALOGUE
	public void StartDialogue()
	{
		Debug.Log("Starting Dialogue");
		// This picks the first dialogue that is not done and is either active or the one the
		// scheduler selected (which it set inactive). A locked dialogue is skipped.
		for(int i=0; i<currentAct.currentAmbiente.dialogues.Count; i++)
		{
			if(!currentAct.currentAmbiente.dialogues[i].done && (currentAct.currentAmbiente.dialogues[i].active || currentAct.currentAmbiente.dialogues[i] == currentActiveLogicElement))
			{
				currentActiveLogicElement = currentAct.currentAmbiente.dialogues[i];
				break;
			}
		}
		
		xmlReader.LoadDialogueXml(currentActiveLogicElement.id);
		
		InputManager.currentLayer = LayerMask.NameToLayer("DL");
		_dialogueManager.StartDialogue();
	}
	
	public void SetBlur()
	{
		blurFx = Camera.main.GetComponent<BlurEffect>();
	}
	
	/// <summary>
	/// Marks the active dialogue done and hands over to CheckLogic for unlocks and the next step.
	/// </summary>
	public void EndDialogue()
	{
		Debug.Log(currentActiveLogicElement.id+".done = true");
		currentActiveLogicElement.done = true;
		CheckLogic();
	}
	
	/// <summary>
	/// Only a monologue played while the location is the active element fades the blur out. Only
	/// such a monologue, and not one during a minigame, applies its unlocks and reschedules.
	/// </summary>
	public void EndMonologue()
	{
		if(currentActiveMonologue == null)
			return;
		
		currentActiveMonologue.done = true;
		isEndingAct = false;
		
		if(currentAct == null)
			return;
		
		if(currentActiveLogicElement == currentAct.currentAmbiente)
		{
			Debug.Log(InputManager.currentLayer.value+" "+InputManager.currentLayer);
			blurFx = Camera.main.GetComponent<BlurEffect>();
			blurHash = iTween.Hash("name","blur", "from", 0.3, "to", 1, "time", 0.1f, "onupdate", "BlurFadeIn");
			blurHash2 = iTween.Hash("name","blur", "from", 1, "to", 0.3, "time", 0.1f, "onupdate", "BlurFadeOut", "oncomplete", "BlurFadeOutEnd");
			blurFx.enabled = true;
			iTween.ValueTo(this.gameObject,blurHash2);
		}
		
		if(currentActiveMonologue.done && currentActiveMonologue.unlockLogic != null && InputManager.currentLayer != LayerMask.NameToLayer("MG") && currentActiveLogicElement == currentAct.currentAmbiente)
		{
			foreach(string unlock in currentActiveMonologue.unlockLogic)
			{
				UnlockLogic(unlock);
			}
			
			if(!isEndingAct)
			{
				StartByLogicPriority();
			}
			
		}
	}
	
	
	
	/// <summary>
	/// iTween calls this with values from 0.3 to 1. Iterations go from (int)1.5 = 1 to 5, and the
	/// spread goes from 0.075 to 0.25.
	/// </summary>
	public void BlurFadeIn(float val)
	{
		if(blurFx != null)
		{
			blurFx.iterations = (int)(val * 5);
			blurFx.blurSpread = val / 4;
		}
	}
	
	/// <summary>
	/// iTween calls this with values from 1 to 0.3. Iterations go from 7 to (int)2.1 = 2, and
	/// BlurFadeOutEnd then turns the effect off.
	/// </summary>
	public void BlurFadeOut(float val)
	{
		if(blurFx != null)
		{
			blurFx.iterations = (int)(val * 7);
			blurFx.blurSpread = val / 4;
		}
	}
	
	public void BlurFadeOutEnd()
	{
		if(blurFx != null)
		{
			blurFx.enabled = false;
		}
	}
	
	public void StartAction()
	{
		Debug.Log("Starting Action");
		// The action the scheduler selected is executed, if it is not done. Its scene object must
		// exist and carry an Action component.
		for(int i=0; i<currentAct.currentAmbiente.actions.Count; i++)
		{
			if(!currentAct.currentAmbiente.actions[i].done && currentAct.currentAmbiente.actions[i] == currentActiveLogicElement)
			{
				currentActiveLogicElement = currentAct.currentAmbiente.actions[i];
				break;
			}
		}
		
		Debug.Log("Starting action"+currentActiveLogicElement.id);
		GameObject.Find(currentActiveLogicElement.id).GetComponent<Action>().Execute();
		InputManager.currentLayer = LayerMask.NameToLayer("DL");
		
	}
	
	/// <summary>
	/// Used on a continued game to restore a finished action's scene state.
	/// </summary>
	public void StartActionContinue(LE_Action ac)
	{
		Debug.Log("Starting action"+ac.id);
		GameObject.Find(ac.id).GetComponent<Action>().OnGameContinue();
	}
	
	/// <summary>
	/// Marks the action done, shows the GUI again, then unlocks and reschedules.
	/// </summary>
	public void EndAction()
	{
		currentActiveLogicElement.done = true;
		_interface.ShowGui(true);
		CheckLogic();
	}
	
	//MONOLOGUE
	public void StartMonologue()
	{
		InputManager.raycastEnabled = false;
		Debug.Log("Starting Monologue");
		_dialogueManager.StartMonologue();
		
		blurFx = Camera.main.GetComponent<BlurEffect>();
		blurHash = iTween.Hash("name","blur", "from", 0.3, "to", 1, "time", 0.1f, "onupdate", "BlurFadeIn");
		blurHash2 = iTween.Hash("name","blur", "from", 1, "to", 0.3, "time", 0.1f, "onupdate", "BlurFadeOut", "oncomplete", "BlurFadeOutEnd");
		
		blurFx.enabled = true;
		iTween.ValueTo(this.gameObject,blurHash);
	}
	
	/// <summary>
	/// Central step after an element finishes. A done element's unlock strings are applied in
	/// order, then the scheduler picks what comes next. currentActiveLogicElement must be set.
	/// </summary>
	public void CheckLogic()
	{
		
		isEndingAct = false;
		if(currentAct == null)
			return;
		
		if(currentActiveLogicElement.done && currentActiveLogicElement.unlockLogic != null)
		{
			foreach(string unlock in currentActiveLogicElement.unlockLogic)
			{
				UnlockLogic(unlock);
			}
		}
		
		if(!isEndingAct)
		{
			StartByLogicPriority();
		}
	}
	
	/// <summary>
	/// Fades audio, waits three seconds and then ends the act.
	/// </summary>
	public IEnumerator EndingActCoroutine()
	{
		Ariel.AudioFadeOff();
		yield return new WaitForSeconds(3);
		EndAct();
	}
	
	/// <summary>
	/// Stops every tween and coroutine of this component, then loads the next scene in build order
	/// and cleans up.
	/// </summary>
	public void EndAct()
	{
		isEndingAct = true;
		iTween.Stop();
		StopAllCoroutines();
		Application.LoadLevel(Application.loadedLevel+1);
		LoadNextLogicScene();
	}
	
	/// <summary>
	/// Unlock strings take four forms, checked in order. "ActEnd" ends the act. One containing
	/// "GOTO" loads the location after "_", so "GOTO_AMB02" loads AMB02. One containing "LOCK" sets
	/// the named element inactive. Any other string is an element id whose counter goes up.
	/// </summary>
	public void UnlockLogic(string sLogic)
	{
		Debug.Log("++++ UNLOCK "+sLogic+" ++++");
		
		if(sLogic == "ActEnd")
		{
			StartCoroutine("EndingActCoroutine");
			return;
		}
		
		if(sLogic.Contains("GOTO"))
		{
			string next = sLogic.Split(new char[]{'_'})[1];
			Debug.Log(next);
			LoadAmbiente(next);
			return;
		}
		if(sLogic.Contains("LOCK"))
		{
			string lockedId = sLogic.Split(new char[]{'_'})[1];
			Debug.Log(lockedId);
			if(currentAct != null)
			{
				if(currentAct.Ambienti != null)
				{
					foreach(LE_Ambiente amb in currentAct.Ambienti)
					{
						foreach(LogicElement le in ActLogicElemetsList)
						{
							if(le.id == lockedId)
							{
								le.active = false;
								return;
							}
						}
					}
				}
			}
		}
		else
		{		
			if(currentAct != null)
			{
				if(currentAct.Ambienti != null)
				{
					foreach(LE_Ambiente amb in currentAct.Ambienti)
					{
						foreach(LogicElement le in ActLogicElemetsList)
						{
							if(le.id == sLogic)
							{
								// Only the first element with this id counts. With activation 2,
								// the first unlock makes the count 1 and the second makes it 2, so
								// the element becomes active. A third makes it 3 and changes
								// nothing.
								le.activationCount++;
								Debug.Log("*** Activation Counter ++ *** "+le.activationCount);
								if(le.activationCount == le.activation)
								{
									Debug.Log("*** Activation Trigger ***");
									le.active = true;
								}
								return;
							}
						}
					}
				}
			}
		}
	}
	
	//FUNZIONI INVENTORY
	public static void AddItemToinventory(string itemName)
	{
		
	}
	
	public static void GiveInfo(string infoName)
	{
		
	}

	void Update () 
	{
		
	}
}
