/*
 * Keeps one persistent engine object that loads three profile slots and twelve unlock flags from
 * PlayerPrefs in Awake, classifies the screen shape, picks a language in Start and then loads the
 * first scene. While an act runs, Update spawns a hint particle on a random clickable object
 * whenever helpTimer seconds pass since the last hint, and Escape opens the in-game menu. SaveGame
 * writes the current act's logic elements and the act inventory into two XML files under
 * persistentDataPath, and PlayerPrefs records the act scene and XML name per slot. LoadGame sets
 * isLoadingAct when a slot has an XML save and loads that slot's act scene. Most state is static
 * and shared with LogicManager, Interface, InputManager and XMLReader.
 */
using UnityEngine;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Text;
using System;

public class HOEngine : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so it is null until the first Awake runs; a second HOEngine waking later
	/// would overwrite it.
	/// </summary>
	static public HOEngine _instance;

	/// <summary>
	/// Three-letter language code; Start always sets it together with langPath, which is the same
	/// code with a leading underscore, first from the system language and then from any force flag.
	/// </summary>
	static public string lang="ENG";
	static public string langPath="_ENG";

	/// <summary>
	/// If not empty, Start loads this scene by name; if empty, Start advances LogicManager and
	/// loads the build index after the current scene.
	/// </summary>
	public string StartingSceneName;

	/// <summary>
	/// Set once by SetAspectRatio in Awake from the screen size at that moment; it is not
	/// recomputed if the window later changes.
	/// </summary>
	static public AspectRatioType currentAspectRatio;
	/// <summary>
	/// When true, Awake wipes every PlayerPrefs key before reading any, so all profiles, unlock
	/// flags and firstPlay start from their defaults.
	/// </summary>
	public bool deletePlayerPrefsOnPlay=false;

	/// <summary>
	/// True when the int key "firstPlayMaster" is 0 or missing; this class reads the key but never
	/// writes it.
	/// </summary>
	static public bool firstPlay=true;

	/// <summary>
	/// Slot index 0 to 2; key names use currentProfile+1 with a "profile0" prefix, so slot 2 reads
	/// and writes keys such as "profile03Xml".
	/// </summary>
	static public int currentProfile=0;
	/// <summary>
	/// Three slots filled in Awake; the literal string "null" marks an empty name, XML or act
	/// field.
	/// </summary>
	static public Profile[] profileList=new Profile[3];
	static public Difficulty difficulty=Difficulty.EASY;

	static public bool enableWeblinks=true;
	static public float SKIPTIMER_EASY=1f;
	static public float SKIPTIMER_NORMAL=3f;
	static public float SKIPTIMER_HARD=6f;

	/// <summary>
	/// SetDifficilty copies one of these three values into Interface's currentHintRechargeTimer.
	/// </summary>
	static public float HINTTIMER_EASY=60f;
	static public float HINTTIMER_NORMAL=120f;
	static public float HINTTIMER_HARD=180f;

	/// <summary>
	/// Time.time of the last hint effect, or of Start; Update fires a new hint once Time.time
	/// passes _timer + helpTimer.
	/// </summary>
	private float _timer;
	/// <summary>
	/// SetDifficilty copies one of these into helpTimer; they are instance fields, so they can
	/// differ per scene object, unlike the static hint timers.
	/// </summary>
	public float HELPTIMER_EASY=5f;
	public float HELPTIMER_NORMAL=13f;
	public float HELPTIMER_HARD=30f;
	/// <summary>
	/// Seconds of waiting before Update calls HelpEffect; the initial 5 matches the easy value
	/// until SetDifficilty runs.
	/// </summary>
	public float helpTimer=5f;

	public GameObject inGameMenuTemplate;
	/// <summary>
	/// Holds the single menu clone; OpenInGameMenu creates a new one only after Unity's null test
	/// reports this one as gone.
	/// </summary>
	private GameObject inGameMenuInstance;

	/// <summary>
	/// Prefab cloned by HelpEffect at the chosen object's collider center.
	/// </summary>
	public GameObject helpParticle;

	/// <summary>
	/// Loaded in Awake; any stored string other than exactly "false" counts as unlocked, so "true",
	/// "1" or "False" all give true.
	/// </summary>
	static public bool CS01_unlocked=false;
	static public bool CS02_unlocked=false;
	static public bool CS03_unlocked=false;
	static public bool CS04_unlocked=false;
	static public bool CS05_unlocked=false;
	static public bool CS06_unlocked=false;
	static public bool CS07_unlocked=false;
	static public bool CS08_unlocked=false;
	static public bool CS09_unlocked=false;
	static public bool CS10_unlocked=false;
	static public bool CS11_unlocked=false;
	static public bool CS12_unlocked=false;

	static public float gammaCorrection=0.5f;

	static public bool isVideoExtra=false;
	/// <summary>
	/// Set by LoadGame when the slot has an XML save; nothing in this class resets it to false.
	/// </summary>
	static public bool isLoadingAct=false;

	static public HiddenObjectType currentHiddenObjectType=HiddenObjectType.HO;

	/// <summary>
	/// Read in Start after the system language; the first true flag in the order German, Spanish,
	/// French, Italian, English wins, so each must be set before Start runs.
	/// </summary>
	static public bool forceEng=false;
	static public bool forceIta=false;
	static public bool forceFre=false;
	static public bool forceSpa=false;
	static public bool forceGer=false;

	void Awake()
	{
		// Keeps this object alive through the scene loads that Start triggers, so static and
		// instance state survive act changes.
		DontDestroyOnLoad (this);
		_instance = this;

		
		// Logs the folder where SaveGame writes its XML files.
		UnityEngine.Debug.Log (Application.persistentDataPath);

		// Runs before every PlayerPrefs read below, so the reads see only defaults.
		if (deletePlayerPrefsOnPlay) {
			PlayerPrefs.DeleteAll ();
		}

		firstPlay = (PlayerPrefs.GetInt ("firstPlayMaster", 0) == 0) ? true : false;

		// The stored slot is read before the slots themselves; its value picks which profileList
		// entry later save and load calls use.
		currentProfile=PlayerPrefs.GetInt("currentProfile",0);

		// Each slot reads four keys named "profile0N" plus Name, Xml, Act or Difficulty, with
		// "null" as default except Difficulty, which defaults to "Easy".
		profileList[0]=new Profile();
		profileList[0].profileName=PlayerPrefs.GetString("profile01Name","null");
		profileList[0].profileXml=PlayerPrefs.GetString("profile01Xml","null");
		profileList[0].profileAct=PlayerPrefs.GetString("profile01Act","null");
		profileList[0].profileDifficulty=PlayerPrefs.GetString("profile01Difficulty","Easy");

		profileList[1]=new Profile();
		profileList[1].profileName=PlayerPrefs.GetString("profile02Name","null");
		profileList[1].profileXml=PlayerPrefs.GetString("profile02Xml","null");
		profileList[1].profileAct=PlayerPrefs.GetString("profile02Act","null");
		profileList[1].profileDifficulty=PlayerPrefs.GetString("profile02Difficulty","Easy");

		profileList[2]=new Profile();
		profileList[2].profileName=PlayerPrefs.GetString("profile03Name","null");
		profileList[2].profileXml=PlayerPrefs.GetString("profile03Xml","null");
		profileList[2].profileAct=PlayerPrefs.GetString("profile03Act","null");
		profileList[2].profileDifficulty=PlayerPrefs.GetString("profile03Difficulty","Easy");

		// Example: a stored "true" differs from "false", so the flag becomes true; a missing key
		// returns the default "false", so it stays false.
		CS01_unlocked = (PlayerPrefs.GetString("CS01_unlocked","false")=="false") ? false : true;
		CS02_unlocked = (PlayerPrefs.GetString("CS02_unlocked","false")=="false") ? false : true;
		CS03_unlocked = (PlayerPrefs.GetString("CS03_unlocked","false")=="false") ? false : true;
		CS04_unlocked = (PlayerPrefs.GetString("CS04_unlocked","false")=="false") ? false : true;
		CS05_unlocked = (PlayerPrefs.GetString("CS05_unlocked","false")=="false") ? false : true;
		CS06_unlocked = (PlayerPrefs.GetString("CS06_unlocked","false")=="false") ? false : true;
		CS07_unlocked = (PlayerPrefs.GetString("CS07_unlocked","false")=="false") ? false : true;
		CS08_unlocked = (PlayerPrefs.GetString("CS08_unlocked","false")=="false") ? false : true;
		CS09_unlocked = (PlayerPrefs.GetString("CS09_unlocked","false")=="false") ? false : true;
		CS10_unlocked = (PlayerPrefs.GetString("CS10_unlocked","false")=="false") ? false : true;
		CS11_unlocked = (PlayerPrefs.GetString("CS11_unlocked","false")=="false") ? false : true;
		CS12_unlocked = (PlayerPrefs.GetString("CS12_unlocked","false")=="false") ? false : true;




		string filePath = Application.dataPath +"/"+ profileList[currentProfile].profileName+".xml";

		// Called last in Awake, so currentAspectRatio is set before Start or any other script's
		// Start reads it.
		SetAspectRatio ();

	}

	/// <summary>
	/// Picks the class from width/height: 1280x1024 gives 1.25 and Aspect_5_4, 1024x768 gives 1.333
	/// and Aspect_4_3, 1280x800 gives 1.6 and Aspect_16_10, 1136x640 gives 1.775 and
	/// Aspect_iPhone5, and 1920x1080 gives 1.778 and Aspect_16_9; any ratio below 1, as on a
	/// portrait screen, also falls to Aspect_5_4.
	/// </summary>
	private void SetAspectRatio ()
	{
		float currentRatio=(float)Screen.width/(float)Screen.height;
		if(currentRatio<1.26f)currentAspectRatio=AspectRatioType.Aspect_5_4;
		else if(currentRatio<1.34f)currentAspectRatio=AspectRatioType.Aspect_4_3;
		else if(currentRatio<1.51f)currentAspectRatio=AspectRatioType.Aspect_3_2;
		else if(currentRatio<1.61f)currentAspectRatio=AspectRatioType.Aspect_16_10;
		else if(currentRatio<1.776f)currentAspectRatio=AspectRatioType.Aspect_iPhone5;
		else currentAspectRatio=AspectRatioType.Aspect_16_9;

	}

	// Use this for initialization
	void Start () 
	{
	
		// Stops the device screen from dimming or locking during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Italian, French, Spanish and German map to their codes; every other system language
		// falls back to English.
		if (Application.systemLanguage == SystemLanguage.Italian) {
			lang="ITA";
			langPath="_ITA";
		} else if(Application.systemLanguage == SystemLanguage.French) {
			lang="FRE";
			langPath="_FRE";
		} else if(Application.systemLanguage == SystemLanguage.Spanish) {
			lang="SPA";
			langPath="_SPA";
		} else if(Application.systemLanguage == SystemLanguage.German) {
			lang="GER";
			langPath="_GER";
		} else {
			lang="ENG";
			langPath="_ENG";
		}

		// Force flags override the system choice; if none is set the choice above stands.
		if (forceGer) {
			lang="GER";
			langPath="_GER";
		} else if(forceSpa) {
			lang="SPA";
			langPath="_SPA";
		} else if(forceFre) {
			lang="FRE";
			langPath="_FRE";
		} else if(forceIta) {
			lang="ITA";
			langPath="_ITA";
		} else if(forceEng) {
			lang="ENG";
			langPath="_ENG";
		}

		// Called only after lang and langPath have their final values.
		XMLReader._instance.LoadInterfaceNamesXml();

		// Starts the help countdown from now, so the first hint can come helpTimer seconds after
		// Start.
		_timer=Time.time;

		if (StartingSceneName != string.Empty) {
			Application.LoadLevel (StartingSceneName);

			// Scenes whose name ends in "_MG01" also switch InputManager's current layer to the
			// "MG" layer right after the load request.
			if( StartingSceneName.EndsWith("_MG01") ){
				InputManager.currentLayer.value=LayerMask.NameToLayer("MG");
			}
		} else {									
			// LogicManager advances its logic scene before the next build index is requested, so
			// both move forward together.
			LogicManager.LoadNextLogicScene ();
			Application.LoadLevel (Application.loadedLevel + 1);
		}

	}

	/// <summary>
	/// Sets the static difficulty and the matching timers; for example NORMAL gives a 120 hint
	/// recharge and a 13 second helpTimer. Interface._instance must exist when this is called.
	/// </summary>
	public void SetDifficilty(Difficulty _difficulty){
		difficulty=_difficulty;
		if(difficulty==Difficulty.EASY){
			Interface._instance.currentHintRechargeTimer=HINTTIMER_EASY;
			helpTimer=HELPTIMER_EASY;
		}else if(difficulty==Difficulty.NORMAL){
			Interface._instance.currentHintRechargeTimer=HINTTIMER_NORMAL;
			helpTimer=HELPTIMER_NORMAL;
		}else if(difficulty==Difficulty.HARD){
			Interface._instance.currentHintRechargeTimer=HINTTIMER_HARD;
			helpTimer=HELPTIMER_HARD;
		}
	}


	/// <summary>
	/// Records the loaded scene as the slot's act and clears its XML field to "null", so a later
	/// LoadGame reloads this act without setting isLoadingAct. Both PlayerPrefs and the in-memory
	/// slot are updated, then written to disk.
	/// </summary>
	static public void SaveAct(){
		
		UnityEngine.Debug.Log("Save Act"+Application.loadedLevelName);
		PlayerPrefs.SetString ("profile0"+(currentProfile+1).ToString()+"Xml", "null");
		profileList [currentProfile].profileXml = "null";
		PlayerPrefs.SetString ("profile0"+(currentProfile+1).ToString()+"Act", Application.loadedLevelName);
		profileList [currentProfile].profileAct = Application.loadedLevelName;

		PlayerPrefs.Save();

	}


	/// <summary>
	/// Clears both the XML and act fields of the current slot in PlayerPrefs and in memory, then
	/// writes them to disk.
	/// </summary>
	static public void SaveEndGame(){
		
		PlayerPrefs.SetString ("profile0"+(currentProfile+1).ToString()+"Xml", "null");
		profileList [currentProfile].profileXml = "null";
		PlayerPrefs.SetString ("profile0"+(currentProfile+1).ToString()+"Act", "null");
		profileList [currentProfile].profileAct = "null";
		
		PlayerPrefs.Save();
		
	}


	/// <summary>
	/// Does nothing when LogicManager has no current act; otherwise it marks the slot as having an
	/// XML save and writes "&lt;name&gt;.xml" and "&lt;name&gt;_items.xml" in persistentDataPath,
	/// overwriting earlier saves of the same profile name.
	/// </summary>
	static public void SaveGame(){
		
		//save profile Act
		
		if(LogicManager.currentAct==null)return;
		
		// Marks the element in use, and below the active monologue if any, as active before
		// writing, so the saved active flags for them are true.
		LogicManager.currentActiveLogicElement.active=true;
		
		if(LogicManager.currentActiveMonologue!=null)LogicManager.currentActiveMonologue.active=true;
		
		UnityEngine.Debug.Log("Save Act"+Application.loadedLevelName);
		
		string filePath;
		string Line;

		filePath=Application.persistentDataPath + "/"+profileList[currentProfile].profileName+".xml";
		
		// In memory profileXml gets the ".xml" suffix, while the PlayerPrefs Xml key below stores
		// only the profile name; LoadGame only compares the field with "null".
		profileList [currentProfile].profileXml = profileList [currentProfile].profileName + ".xml";
		UnityEngine.Debug.Log("profile0"+(currentProfile+1).ToString()+"Xml");
		
		PlayerPrefs.SetString ("profile0"+(currentProfile+1).ToString()+"Xml", profileList [currentProfile].profileName);
		
		PlayerPrefs.Save();
		
		// WriteAllText creates or truncates the file with the XML header; every later line is
		// appended, so a second SaveGame replaces the old file instead of adding to it.
		System.IO.File.WriteAllText (filePath, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n", System.Text.Encoding.UTF8);
		
		// The root element stores whether LogicManager.daytime is set, as "day" or "night", and
		// the id of the ambiente the player is in.
		Line = "<atto time=\""+((LogicManager.daytime)?"day":"night")+"\" starting=\"" + LogicManager.currentAct.currentAmbiente.id + "\">\n";
		PlayerPrefs.SetString ("profile0"+(currentProfile+1).ToString()+"Act", Application.loadedLevelName);
		profileList [currentProfile].profileAct = Application.loadedLevelName;

		PlayerPrefs.Save();

		System.IO.File.AppendAllText (filePath, Line, System.Text.Encoding.UTF8);
		
		// One ambiente element per entry, with child elements written in a fixed order:
		// hiddenobject, exit, minigame, vista, object, trigger, dialogue, monologue, action,
		// state.
		for (int j = 0; j < LogicManager.currentAct.Ambienti.Count; j++) {
			
			Line = "<ambiente id=\"" + LogicManager.currentAct.Ambienti [j].id + "\">\n";
			System.IO.File.AppendAllText (filePath, Line, System.Text.Encoding.UTF8);
			
			for (int i = 0; i < LogicManager.currentAct.Ambienti[j].hiddenObjects.Count; i++) {
				// Bool values concatenate as "True" or "False"; for example id "Key", done true,
				// active false and unlockLogic {"A","B"} become <hiddenobject id="Key" done="True"
				// active="False" unlockLogic="A,B"/>.
				Line="<hiddenobject id=\"" + LogicManager.currentAct.Ambienti[j].hiddenObjects [i].id + "\" done=\"" + LogicManager.currentAct.Ambienti[j].hiddenObjects[i].done + "\" active=\"" + LogicManager.currentAct.Ambienti[j].hiddenObjects[i].active + "\"";
				// The unlockLogic attribute is left out when the array is null or empty, and
				// unlockItem below follows the same rule.
				if(LogicManager.currentAct.Ambienti[j].hiddenObjects[i].unlockLogic!=null && LogicManager.currentAct.Ambienti[j].hiddenObjects[i].unlockLogic.Length>0){
					int k=0;
					foreach(string unl in LogicManager.currentAct.Ambienti[j].hiddenObjects[i].unlockLogic){
						// The post-increment makes only the first entry open the attribute; each
						// later entry is prefixed with a comma, so the list is joined without a
						// trailing separator.
						if(k++==0){
							Line+=" unlockLogic=\""+unl;
						}else{
							Line+=","+unl;
						}
					}
					Line+="\"";
				}
				if(LogicManager.currentAct.Ambienti[j].hiddenObjects[i].unlockItem!=null && LogicManager.currentAct.Ambienti[j].hiddenObjects[i].unlockItem.Length>0){
					int k=0;
					foreach(string unl in LogicManager.currentAct.Ambienti[j].hiddenObjects[i].unlockItem){
						if(k++==0){
							Line+=" unlockItem=\""+unl;
						}else{
							Line+=","+unl;
						}
					}
					Line+="\"";
				}
				Line+="/>\n";
				System.IO.File.AppendAllText (filePath, Line, System.Text.Encoding.UTF8);
			}
			
			// Exits use the same element layout as hidden objects, with the same optional
			// unlockLogic and unlockItem attributes.
			for (int i = 0; i < LogicManager.currentAct.Ambienti[j].exits.Count; i++) {
				Line="<exit id=\"" + LogicManager.currentAct.Ambienti[j].exits [i].id + "\" done=\"" + LogicManager.currentAct.Ambienti[j].exits[i].done + "\" active=\"" + LogicManager.currentAct.Ambienti[j].exits[i].active + "\"";
				if(LogicManager.currentAct.Ambienti[j].exits[i].unlockLogic!=null && LogicManager.currentAct.Ambienti[j].exits[i].unlockLogic.Length>0){
					int k=0;
					foreach(string unl in LogicManager.currentAct.Ambienti[j].exits[i].unlockLogic){
						if(k++==0){
							Line+=" unlockLogic=\""+unl;
						}else{
							Line+=","+unl;
						}
					}
					Line+="\"";
				}
				if(LogicManager.currentAct.Ambienti[j].exits[i].unlockItem!=null && LogicManager.currentAct.Ambienti[j].exits[i].unlockItem.Length>0){
					int k=0;
					foreach(string unl in LogicManager.currentAct.Ambienti[j].exits[i].unlockItem){
						if(k++==0){
							Line+=" unlockItem=\""+unl;
						}else{
							Line+=","+unl;
						}
					}
					Line+="\"";
				}
				Line+="/>\n";
				System.IO.File.AppendAllText (filePath, Line, System.Text.Encoding.UTF8);
			}
			
			// Minigames are written in the same layout.
			for (int i = 0; i < LogicManager.currentAct.Ambienti[j].minigames.Count; i++) {
				Line="<minigame id=\"" + LogicManager.currentAct.Ambienti[j].minigames [i].id + "\" done=\"" + LogicManager.currentAct.Ambienti[j].minigames[i].done + "\" active=\"" + LogicManager.currentAct.Ambienti[j].minigames[i].active + "\"";
				if(LogicManager.currentAct.Ambienti[j].minigames[i].unlockLogic!=null && LogicManager.currentAct.Ambienti[j].minigames[i].unlockLogic.Length>0){
					int k=0;
					foreach(string unl in LogicManager.currentAct.Ambienti[j].minigames[i].unlockLogic){
						if(k++==0){
							Line+=" unlockLogic=\""+unl;
						}else{
							Line+=","+unl;
						}
					}
					Line+="\"";
				}
				if(LogicManager.currentAct.Ambienti[j].minigames[i].unlockItem!=null && LogicManager.currentAct.Ambienti[j].minigames[i].unlockItem.Length>0){
					int k=0;
					foreach(string unl in LogicManager.currentAct.Ambienti[j].minigames[i].unlockItem){
						if(k++==0){
							Line+=" unlockItem=\""+unl;
						}else{
							Line+=","+unl;
						}
					}
					Line+="\"";
				}
				Line+="/>\n";
				System.IO.File.AppendAllText (filePath, Line, System.Text.Encoding.UTF8);
			}
			
			// Close-up views from visteRavvicinate are written as vista elements in the same
			// layout.
			for (int i = 0; i < LogicManager.currentAct.Ambienti[j].visteRavvicinate.Count; i++) {
				Line="<vista id=\"" + LogicManager.currentAct.Ambienti[j].visteRavvicinate [i].id + "\" done=\"" + LogicManager.currentAct.Ambienti[j].visteRavvicinate[i].done + "\" active=\"" + LogicManager.currentAct.Ambienti[j].visteRavvicinate[i].active + "\"";
				if(LogicManager.currentAct.Ambienti[j].visteRavvicinate[i].unlockLogic!=null && LogicManager.currentAct.Ambienti[j].visteRavvicinate[i].unlockLogic.Length>0){
					int k=0;
					foreach(string unl in LogicManager.currentAct.Ambienti[j].visteRavvicinate[i].unlockLogic){
						if(k++==0){
							Line+=" unlockLogic=\""+unl;
						}else{
							Line+=","+unl;
						}
					}
					Line+="\"";
				}
				if(LogicManager.currentAct.Ambienti[j].visteRavvicinate[i].unlockItem!=null && LogicManager.currentAct.Ambienti[j].visteRavvicinate[i].unlockItem.Length>0){
					int k=0;
					foreach(string unl in LogicManager.currentAct.Ambienti[j].visteRavvicinate[i].unlockItem){
						if(k++==0){
							Line+=" unlockItem=\""+unl;
						}else{
							Line+=","+unl;
						}
					}
					Line+="\"";
				}
				Line+="/>\n";
				System.IO.File.AppendAllText (filePath, Line, System.Text.Encoding.UTF8);
			}
			
			// Scene objects are written in the same layout.
			for (int i = 0; i < LogicManager.currentAct.Ambienti[j].objects.Count; i++) {
				Line="<object id=\"" + LogicManager.currentAct.Ambienti[j].objects [i].id + "\" done=\"" + LogicManager.currentAct.Ambienti[j].objects[i].done + "\" active=\"" + LogicManager.currentAct.Ambienti[j].objects[i].active + "\"";
				if(LogicManager.currentAct.Ambienti[j].objects[i].unlockLogic!=null && LogicManager.currentAct.Ambienti[j].objects[i].unlockLogic.Length>0){
					int k=0;
					foreach(string unl in LogicManager.currentAct.Ambienti[j].objects[i].unlockLogic){
						if(k++==0){
							Line+=" unlockLogic=\""+unl;
						}else{
							Line+=","+unl;
						}
					}
					Line+="\"";
				}
				if(LogicManager.currentAct.Ambienti[j].objects[i].unlockItem!=null && LogicManager.currentAct.Ambienti[j].objects[i].unlockItem.Length>0){
					int k=0;
					foreach(string unl in LogicManager.currentAct.Ambienti[j].objects[i].unlockItem){
						if(k++==0){
							Line+=" unlockItem=\""+unl;
						}else{
							Line+=","+unl;
						}
					}
					Line+="\"";
				}
				Line+="/>\n";
				System.IO.File.AppendAllText (filePath, Line, System.Text.Encoding.UTF8);
			}
			
			// Triggers use the same layout plus two extra attributes after the unlock lists.
			for (int i = 0; i < LogicManager.currentAct.Ambienti[j].triggers.Count; i++) {
				Line="<trigger id=\"" + LogicManager.currentAct.Ambienti[j].triggers[i].id + "\" done=\"" + LogicManager.currentAct.Ambienti[j].triggers[i].done + "\" active=\"" + LogicManager.currentAct.Ambienti[j].triggers[i].active + "\"";
				if(LogicManager.currentAct.Ambienti[j].triggers[i].unlockLogic!=null && LogicManager.currentAct.Ambienti[j].triggers[i].unlockLogic.Length>0){
					int k=0;
					foreach(string unl in LogicManager.currentAct.Ambienti[j].triggers[i].unlockLogic){
						if(k++==0){
							Line+=" unlockLogic=\""+unl;
						}else{
							Line+=","+unl;
						}
					}
					Line+="\"";
				}
				if(LogicManager.currentAct.Ambienti[j].triggers[i].unlockItem!=null && LogicManager.currentAct.Ambienti[j].triggers[i].unlockItem.Length>0){
					int k=0;
					foreach(string unl in LogicManager.currentAct.Ambienti[j].triggers[i].unlockItem){
						if(k++==0){
							Line+=" unlockItem=\""+unl;
						}else{
							Line+=","+unl;
						}
					}
					Line+="\"";
				}
				// activation and activationCount are always written for triggers, after any unlock
				// attributes, so their values survive a reload of the save.
				Line+=" activation=\""+LogicManager.currentAct.Ambienti[j].triggers[i].activation+"\"";
				Line+=" activationCount=\""+LogicManager.currentAct.Ambienti[j].triggers[i].activationCount+"\"";
				Line+="/>\n";
				System.IO.File.AppendAllText (filePath, Line, System.Text.Encoding.UTF8);
			}
			
			// Dialogues are written in the same layout.
			for (int i = 0; i < LogicManager.currentAct.Ambienti[j].dialogues.Count; i++) {
				Line="<dialogue id=\"" + LogicManager.currentAct.Ambienti[j].dialogues [i].id + "\" done=\"" + LogicManager.currentAct.Ambienti[j].dialogues[i].done + "\" active=\"" + LogicManager.currentAct.Ambienti[j].dialogues[i].active + "\"";
				if(LogicManager.currentAct.Ambienti[j].dialogues[i].unlockLogic!=null && LogicManager.currentAct.Ambienti[j].dialogues[i].unlockLogic.Length>0){
					int k=0;
					foreach(string unl in LogicManager.currentAct.Ambienti[j].dialogues[i].unlockLogic){
						if(k++==0){
							Line+=" unlockLogic=\""+unl;
						}else{
							Line+=","+unl;
						}
					}
					Line+="\"";
				}
				if(LogicManager.currentAct.Ambienti[j].dialogues[i].unlockItem!=null && LogicManager.currentAct.Ambienti[j].dialogues[i].unlockItem.Length>0){
					int k=0;
					foreach(string unl in LogicManager.currentAct.Ambienti[j].dialogues[i].unlockItem){
						if(k++==0){
							Line+=" unlockItem=\""+unl;
						}else{
							Line+=","+unl;
						}
					}
					Line+="\"";
				}
				Line+="/>\n";
				System.IO.File.AppendAllText (filePath, Line, System.Text.Encoding.UTF8);
			}
			
			// Monologues are written in the same layout.
			for (int i = 0; i < LogicManager.currentAct.Ambienti[j].monologues.Count; i++) {
				Line="<monologue id=\"" + LogicManager.currentAct.Ambienti[j].monologues [i].id + "\" done=\"" + LogicManager.currentAct.Ambienti[j].monologues[i].done + "\" active=\"" + LogicManager.currentAct.Ambienti[j].monologues[i].active + "\"";
				if(LogicManager.currentAct.Ambienti[j].monologues[i].unlockLogic!=null && LogicManager.currentAct.Ambienti[j].monologues[i].unlockLogic.Length>0){
					int k=0;
					foreach(string unl in LogicManager.currentAct.Ambienti[j].monologues[i].unlockLogic){
						if(k++==0){
							Line+=" unlockLogic=\""+unl;
						}else{
							Line+=","+unl;
						}
					}
					Line+="\"";
				}
				if(LogicManager.currentAct.Ambienti[j].monologues[i].unlockItem!=null && LogicManager.currentAct.Ambienti[j].monologues[i].unlockItem.Length>0){
					int k=0;
					foreach(string unl in LogicManager.currentAct.Ambienti[j].monologues[i].unlockItem){
						if(k++==0){
							Line+=" unlockItem=\""+unl;
						}else{
							Line+=","+unl;
						}
					}
					Line+="\"";
				}
				Line+="/>\n";
				System.IO.File.AppendAllText (filePath, Line, System.Text.Encoding.UTF8);
			}
			
			// Actions are written in the same layout.
			for (int i = 0; i < LogicManager.currentAct.Ambienti[j].actions.Count; i++) {
				Line="<action id=\"" + LogicManager.currentAct.Ambienti[j].actions [i].id + "\" done=\"" + LogicManager.currentAct.Ambienti[j].actions[i].done + "\" active=\"" + LogicManager.currentAct.Ambienti[j].actions[i].active + "\"";
				if(LogicManager.currentAct.Ambienti[j].actions[i].unlockLogic!=null && LogicManager.currentAct.Ambienti[j].actions[i].unlockLogic.Length>0){
					int k=0;
					foreach(string unl in LogicManager.currentAct.Ambienti[j].actions[i].unlockLogic){
						if(k++==0){
							Line+=" unlockLogic=\""+unl;
						}else{
							Line+=","+unl;
						}
					}
					Line+="\"";
				}
				if(LogicManager.currentAct.Ambienti[j].actions[i].unlockItem!=null && LogicManager.currentAct.Ambienti[j].actions[i].unlockItem.Length>0){
					int k=0;
					foreach(string unl in LogicManager.currentAct.Ambienti[j].actions[i].unlockItem){
						if(k++==0){
							Line+=" unlockItem=\""+unl;
						}else{
							Line+=","+unl;
						}
					}
					Line+="\"";
				}
				Line+="/>\n";
				System.IO.File.AppendAllText (filePath, Line, System.Text.Encoding.UTF8);
			}
			
			// states is the only list checked for null here; when it is null the ambiente simply
			// has no state elements.
			if(LogicManager.currentAct.Ambienti[j].states!=null)
				foreach(LogicElement state in LogicManager.currentAct.Ambienti[j].states){
					Line="<state id=\"" + state.id + "\" done=\"" + state.done + "\" active=\"" + state.active + "\"";
					if(state.unlockLogic!=null && state.unlockLogic.Length>0){
						int k=0;
						foreach(string unl in state.unlockLogic){
							if(k++==0){
								Line+=" unlockLogic=\""+unl;
							}else{
								Line+=","+unl;
							}
						}
						Line+="\"";
					}
					if(state.unlockItem!=null && state.unlockItem.Length>0){
						int k=0;
						foreach(string unl in state.unlockItem){
							if(k++==0){
								Line+=" unlockItem=\""+unl;
							}else{
								Line+=","+unl;
							}
						}
						Line+="\"";
					}
					Line+="/>\n";
					System.IO.File.AppendAllText (filePath, Line, System.Text.Encoding.UTF8);
				}
			
			
			
			// Closes this ambiente before the next one starts.
			Line = "</ambiente>\n";
			System.IO.File.AppendAllText (filePath, Line, System.Text.Encoding.UTF8);
			
			
		}
		
		// Closes the root with no trailing newline.
		Line = "</atto>";
		System.IO.File.AppendAllText (filePath, Line, System.Text.Encoding.UTF8);
		
		
		// The inventory goes to a second file in the same folder, named after the profile with an
		// "_items" suffix.
		filePath=Application.persistentDataPath + "/"+profileList[currentProfile].profileName+"_items.xml";
		
		System.IO.File.WriteAllText (filePath, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n", System.Text.Encoding.UTF8);
		
		Line = "<items>\n";
		System.IO.File.AppendAllText (filePath, Line, System.Text.Encoding.UTF8);
		
		foreach(InventoryItem item in LogicManager.ActInventoryItemList)
		{
			// Only the name goes through SecurityElement.Escape, which turns characters such as &,
			// <, > and quotes into XML entities.
			Line = "<item id=\"" + item.id + "\" done=\"" + item.done + "\" active=\"" + item.active + "\" name=\"" + System.Security.SecurityElement.Escape(item.name) + "\" />\n";
			System.IO.File.AppendAllText (filePath, Line, System.Text.Encoding.UTF8);
		}
		
		Line = "</items>";
		System.IO.File.AppendAllText (filePath, Line, System.Text.Encoding.UTF8);
	}

	/// <summary>
	/// If the slot has an XML save, isLoadingAct is set before the act scene is requested; with
	/// "null" the act scene loads without the flag.
	/// </summary>
	static public void LoadGame(){
		
		if (profileList[currentProfile].profileXml != "null") {
			isLoadingAct=true;
		}
		
		Application.LoadLevel (profileList[currentProfile].profileAct);
	}

	/// <summary>
	/// Collects hintable logic elements from five tags, picks one at random and spawns helpParticle
	/// at its object's collider. Only objects whose collider exists and is enabled count; Trigger
	/// objects also need an enabled Trigger_AM, and MgTrigger and VrTrigger objects need an active
	/// logic element.
	/// </summary>
	public void HelpEffect ()
	{
		GameObject[] tempgosTrigger = GameObject.FindGameObjectsWithTag ("Trigger");
		GameObject[] tempgosItem = GameObject.FindGameObjectsWithTag ("Item");
		GameObject[] tempgosMgTrigger = GameObject.FindGameObjectsWithTag ("MgTrigger");
		GameObject[] tempgosVrTrigger = GameObject.FindGameObjectsWithTag ("VrTrigger");
		GameObject[] tempgosExits = GameObject.FindGameObjectsWithTag ("Exits");
		
		List<LogicElement> list = new List<LogicElement> ();
		
		LogicElement element = null;
		
		foreach (GameObject tempgo in tempgosTrigger) {
			if (tempgo.collider != null && tempgo.collider.enabled && tempgo.GetComponent<Trigger_AM>() != null && tempgo.GetComponent<Trigger_AM>().enabled)
			{
				element=LogicManager.FindLeInLogic (tempgo.name);
				if(element!=null){
					list.Add (LogicManager.FindLeInLogic (tempgo.name));
				}
			}
		}
		foreach (GameObject tempgo in tempgosItem) {
			if (tempgo.collider != null && tempgo.collider.enabled) {
				// Items are looked up with FindItemInLogic and added without a null check; null
				// entries are skipped later by the pick loop.
				list.Add (LogicManager.FindItemInLogic (tempgo.name));
			}
		}

		foreach (GameObject tempgo in tempgosMgTrigger) {
			element=LogicManager.FindLeInLogic (tempgo.name);
			if(element!=null){
				if(tempgo.collider != null && tempgo.collider.enabled && LogicManager.FindLeInLogic (tempgo.name).active) {
					list.Add (LogicManager.FindLeInLogic (tempgo.name));
				}
			}
		}

		foreach (GameObject tempgo in tempgosVrTrigger) {
			// VR triggers are looked up by the current ambiente id, an underscore and the object
			// name, for example "Room1_VR02" for an object named VR02 in ambiente Room1.
			element=LogicManager.FindLeInLogic (LogicManager.currentAct.currentAmbiente.id + "_" + tempgo.name);
			if(element!=null){
				if(tempgo.collider != null && tempgo.collider.enabled && element.active) {
					list.Add (LogicManager.FindLeInLogic (LogicManager.currentAct.currentAmbiente.id + "_" + tempgo.name));
				}
			}
		}

		foreach (GameObject tempgo in tempgosExits) {
			if(tempgo.collider != null && tempgo.collider.enabled) {
				// Exit elements are added without a null check; the pick loop skips nulls.
				list.Add (LogicManager.FindLeInLogic (tempgo.name));
			}
		}
		
		GameObject objectFound = null;
		// Each pass removes one random entry, so the loop ends either with an object that has a
		// collider or with an empty list.
		while (objectFound == null || objectFound.collider == null) {
			
			// With no candidate left, the countdown restarts and no particle is spawned.
			if (list.Count == 0) {
				_timer = Time.time;
				return;
			}
			string[] idParts;
			// The int overload of Random.Range excludes the upper bound, so ind is a valid index.
			int ind=UnityEngine.Random.Range (0, list.Count);
			// For ids containing "_VR" the scene object is found by the second
			// underscore-separated part; "Room1_VR02" splits into "Room1" and "VR02", and "VR02"
			// is searched for.
			if (list[ind]!=null && list [ind].id.Contains("_VR")) {
				idParts=list [ind].id.Split ("_".ToCharArray ());
				
				UnityEngine.Debug.Log (idParts[1]);
				objectFound = GameObject.Find (idParts[1]);
				
			} else if(list[ind]!=null) {
				objectFound = GameObject.Find (list [ind].id);
			}
			list.RemoveAt (ind);
		}
		
		//centro dell'hidden object,
		GameObject fx = Instantiate (helpParticle, new Vector3 (objectFound.collider.bounds.center.x,objectFound.collider.bounds.center.y,objectFound.collider.bounds.center.z-0.5f), Quaternion.identity) as GameObject;
		// The clone, spawned 0.5 units lower on z than the collider center, is parented to the
		// GameObject named after the current ambiente id.
		fx.transform.parent = GameObject.Find (LogicManager.currentAct.currentAmbiente.id).transform;
		
		// Restarts the countdown, so the next hint waits another helpTimer seconds.
		_timer = Time.time;
		
	}

	/// <summary>
	/// Opens the menu only when none exists, the input layer is not already "IGMENU", an act is
	/// running and Interface reports the GUI as shown.
	/// </summary>
	public void OpenInGameMenu(){
		if (inGameMenuInstance == null && InputManager.currentLayer != LayerMask.NameToLayer ("IGMENU") && LogicManager.currentAct != null && !Interface._instance.isGuiHidden) {
			inGameMenuInstance = Instantiate (inGameMenuTemplate) as GameObject;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// Hints fire only while the active logic element is the current ambiente itself; for
		// example with _timer 100 and helpTimer 13 the first frame after Time.time 113 calls
		// HelpEffect.
		if (_timer + helpTimer < Time.time && LogicManager.currentAct != null && LogicManager.currentActiveLogicElement == LogicManager.currentAct.currentAmbiente) {
			HelpEffect ();
		}

		// Escape opens the menu only while Interface.raycastEnabled is true.
		if (Input.GetKeyDown (KeyCode.Escape) && Interface.raycastEnabled) {
			OpenInGameMenu ();
		}
	}

	void OnApplicationQuit ()
	{
		if (Application.loadedLevelName.Contains ("ACT")) {
			
		}
		// Saves on quit in every scene; SaveGame itself returns early when no act is running.
		SaveGame();
	}

	void OnApplicationPause ()
	{
		if (Application.loadedLevelName.Contains ("ACT")) {
			
		}
		// Declared without the pause flag, so it saves on every call, whether the app is pausing
		// or resuming.
		SaveGame();
	}
}

/// <summary>
/// SetDifficilty maps each value to one hint recharge time and one helpTimer.
/// </summary>
public enum Difficulty {EASY, NORMAL, HARD}

/// <summary>
/// Kind of the current hidden-object scene: "object", "profile" or "mask".
/// </summary>
public enum HiddenObjectType {HO, HP, HM}

/// <summary>
/// The first six values index six-entry tables, widest first and narrowest last; Aspect_iPads is
/// never assigned.
/// </summary>
public enum AspectRatioType {Aspect_16_9, Aspect_iPhone5, Aspect_16_10, Aspect_3_2, Aspect_4_3, Aspect_5_4, Aspect_iPads}
