/*
 * Runs the main-menu scene: it opens popup windows over a blurred background, sends clicks from
 * two input sources to the main buttons and to window controls, and keeps three profile slots in
 * PlayerPrefs under keys built from the slot number plus one. Awake loads the menu name table and
 * turns bloom off, and Start shows either the first-run name dialogue or the normal menu. The
 * handlers share activeWindow: OnClick acts only while it is null, while OnWindowClick and
 * OnWindowClickUp act on the open window's controls by object name. A window opens through
 * OpenMenuWindow; closing tweens it back toward lastButtonPos, and OnCloseWindowComplete then
 * deactivates it. Each frame, Update turns a dragged slider knob into a volume or gamma value and
 * feeds typed text into a pending profile name.
 */
using UnityEngine;
using System.Collections;

using System;

public class MainMenu : MonoBehaviour 
{
private const int MAXCHARS = 15; // the maximum number of characters of a profile name
//Windows
public GameObject wExit;
public GameObject wOptions;
public GameObject wPlay;
public GameObject wProfile;
public GameObject wProfileList;
public GameObject wConfirm;
public GameObject wFirstDialogue;
public GameObject wExtra;

//Buttons
public GameObject bExit;
public GameObject bOptions;
public GameObject bPlay;
public GameObject bProfile;
public GameObject bProfileList;
public GameObject bExtra;
public GameObject bFacebook;
public GameObject bTwitter;
public GameObject bFacebookPost;

/// <summary>
/// Slider knobs. The parent of each knob is its bar, and the bar's renderer bounds give the track
/// the knob moves on.
/// </summary>
public GameObject sliderBackground;
public GameObject sliderSfx;
public GameObject sliderVoice;

/// <summary>
/// A new instance of ckeckParticle is spawned in front of the check mark on every checkbox click.
/// difficultyParticle is a single object that gets moved onto the chosen difficulty text.
/// </summary>
public GameObject ckeckParticle;
public GameObject difficultyParticle;
public TextMesh easyText;
public TextMesh normalText;
public TextMesh hardText;
/// <summary>
/// Clicking this loads the next scene by build index, like the Ok button of the Play window.
/// </summary>
public GameObject okPlay;

public GameObject subMenu;
public GammaCorrection gamma;

/// <summary>
/// Start swaps this renderer's shader by name.
/// </summary>
public Renderer logo;

/// <summary>
/// On-screen keyboard for name entry. Update takes its text once it reports done, then drops the
/// reference so the same text is read only once.
/// </summary>
private TouchScreenKeyboard  keyboard;
/// <summary>
/// The open popup, or null when none is open. While it is set, OnClick ignores the main buttons.
/// </summary>
private GameObject activeWindow;
/// <summary>
/// Position of the click that opened the current window. The close tweens shrink the window and
/// move it back here.
/// </summary>
private Vector3 lastButtonPos = new Vector3(0,1,0);
//INPUTFIELDS
public TextMesh label3D;
public string labelString;
public string inputString;
/// <summary>
/// Grows by 3 per second. The parity of its integer part toggles the text cursor, so the bar is
/// shown for a third of a second and hidden for the next third.
/// </summary>
private float textInputPulsar;

public TextMesh textInput3D;
public TextMesh profileText1;
public TextMesh profileText2;

/// <summary>
/// Set when a knob is pressed in OnWindowClick and cleared by the next mouse-up. While it is true,
/// Update moves the knob every frame.
/// </summary>
public bool isDragginSlider;
private GameObject goSliderDragged;
private GameObject goSliderBar;

//DRAG SLIDER
private Vector3 sliderTempPos;

/// <summary>
/// Slot 0 to 2 picked by clicking an empty checkbox. Update and the Ok button pass it to
/// SaveProfileName.
/// </summary>
private int iProfile;
private int profileToDelete;

//BLUR EFFECT
private BlurEffect blurFx;
/// <summary>
/// blurHash fades the value from 0.3 to 1 through BlurFadeIn. blurHash2 fades it back and calls
/// BlurFadeOutEnd when done.
/// </summary>
private Hashtable blurHash;
private Hashtable blurHash2;

/// <summary>
/// The plain pair is built in OpenMenuWindow to grow a window in. The pairs ending in 2 are rebuilt
/// before each close to shrink it out.
/// </summary>
private Hashtable windowHashMove;
private Hashtable windowHashScale;
private Hashtable windowHashMove2;
private Hashtable windowHashScale2;

/// <summary>
/// True from OpenMenuWindow until the 0.35 s Invoke ends or the first mouse-up clears it. That
/// mouse-up is swallowed, so releasing the click that opened a window cannot also press a control
/// inside it.
/// </summary>
private bool currentWindowIsAnimatig;


void Awake()
{
	// The menu name table must be loaded before Start and the click handlers call
	// TranslationManager.GetTranslatedName.
	XMLReader._instance.LoadNamesXml("MENU");
	// Both bloom components are optional on the main camera and are turned off only when present.
	BloomAndLensFlares bloomLens = Camera.main.GetComponent<BloomAndLensFlares>();
	if(bloomLens != null)
		bloomLens.enabled = false;

	Bloom bloom = Camera.main.GetComponent<Bloom>();
	if(bloom != null)
		bloom.enabled = false;

}
	// Use this for initialization
	void Start () 
	{
		// Points InputManager at the menu's layer before any click arrives.
		InputManager.currentLayer = LayerMask.NameToLayer("AM");
		blurFx = Camera.main.GetComponent<BlurEffect>();
		// Both fades last 0.1 s. They run between 0.3 and 1 rather than from 0, so blur is already
		// present on the first step.
		blurHash = iTween.Hash("name", "blur", "from", 0.3, "to", 1, "time", 0.1f, "onupdate", "BlurFadeIn");
		blurHash2 = iTween.Hash("name", "blur", "from", 1, "to", 0.3, "time", 0.1f, "onupdate", "BlurFadeOut", "oncomplete", "BlurFadeOutEnd");
		
		// With no profile yet, the name dialogue comes first. Otherwise the current slot's name is
		// shown, and the Play label reads Continue when the slot has a saved act; the string
		// "null" marks an unset act.
		if(HOEngine.firstPlay)
		{
			StartFirstGameDialgoue();
		}
		else
		{
			
			profileText2.text = HOEngine.profileList[HOEngine.currentProfile].profileName;
			if(HOEngine.profileList[HOEngine.currentProfile].profileAct != "null")
			{
				GameObject.Find("Play_text").GetComponent<TextMesh>().text = TranslationManager.GetTranslatedName("Continue_text");
			}
			
			// Coming back from an extra video reopens the Extras window once; the flag is cleared
			// so a later visit shows the plain menu.
			if(HOEngine.isVideoExtra)
			{
				HOEngine.isVideoExtra = false;
				OpenMenuWindow(wExtra, new Vector3(0, 1, 0));
			}
		}
		
		// Stops whatever the Ariel object is playing before the menu's background track starts.
		GameObject ariel = GameObject.Find("Ariel");
		if (ariel.audio != null)
		{
			GameObject.Find("Ariel").audio.Stop();
		}
		
		Ariel.Play("ACT02", Ariel.SoundType.BACK, "SubMenu", true, false);
		
		logo.material.shader = Shader.Find("tk2d/BlendVertexColor");
	}
	
	/// <summary>
	/// Called on each tween step with a value rising from 0.3 to 1. Iterations go from (int)1.5 = 1
	/// up to 5, and spread goes from 0.075 to 0.25.
	/// </summary>
	public void BlurFadeIn(float val)
	{
		if (blurFx != null)
		{
			blurFx.iterations = (int)(val*5);
			blurFx.blurSpread = val/4;
		}
	}
	
	/// <summary>
	/// Called with a value falling from 1 to 0.3. Iterations drop from 7 to (int)2.1 = 2, while
	/// spread retraces 0.25 down to 0.075.
	/// </summary>
	public void BlurFadeOut(float val)
	{
		if (blurFx != null)
		{
			blurFx.iterations = (int)(val*7);
			blurFx.blurSpread = val/4;
		}
	}
	
	/// <summary>
	/// Switches the effect off once it has faded out. OpenMenuWindow and StartFirstGameDialgoue
	/// turn it back on.
	/// </summary>
	public void BlurFadeOutEnd()
	{
		if (blurFx != null)
		{
			blurFx.enabled = false;
		}
	}
	// Update is called once per frame
	void Update () 
	{
		if(isDragginSlider)
		{
			// Only x follows the mouse. ScreenToWorldPoint with depth 0 turns the pointer position
			// into world x.
			sliderTempPos = goSliderDragged.transform.position;
			sliderTempPos.x = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0)).x;
			
			
			// The clamp uses the same limits as the value mapping below, so 1 - delta stays
			// between 0 and 1.
			if(sliderTempPos.x <= goSliderBar.renderer.bounds.min.x + 0.15f) // left limit
				sliderTempPos.x = goSliderBar.renderer.bounds.min.x + 0.15f;
			else if(sliderTempPos.x>= goSliderBar.renderer.bounds.max.x - 0.1f)// right limit
				sliderTempPos.x = goSliderBar.renderer.bounds.max.x - 0.1f;
			
			
			goSliderDragged.transform.position = sliderTempPos;
			
			
			
			// The usable track runs from min.x + 0.15 (value 0) to max.x - 0.1 (value 1), so delta is
			// the knob's distance from the right limit as a share of the track. On a bar from -1 to
			// 1 the track is 1.75 wide; a knob at 0 gives delta 0.9 / 1.75 and a value of about 0.49.
			float total = goSliderBar.renderer.bounds.max.x-0.1f - (goSliderBar.renderer.bounds.min.x+0.15f);
			float delta = (total - (goSliderDragged.transform.position.x - (goSliderBar.renderer.bounds.min.x+0.15f)))/total;
			
			// The knob's tag chooses the setting. A knob at the left limit gives delta 1 and a
			// value of 0; at the right limit it gives delta 0 and a value of 1.
			if(goSliderDragged.tag == "Background")
			{
				Ariel.SetVolume(1-delta, Ariel.SoundType.BACK);
			
			}
				
			if(goSliderDragged.tag == "Sfx")
			{
				Ariel.SetVolume(1-delta, Ariel.SoundType.SFX);
			
			}
				
			// The "Voice" tag drives gamma correction, not a voice volume. A value of exactly 0.5
			// leaves the camera's GammaCorrection untouched.
			if(goSliderDragged.tag == "Voice")
			{
				HOEngine.gammaCorrection = 1-delta;
				if(HOEngine.gammaCorrection != 0.5f)
				{
					GammaCorrection gammaCorrection = Camera.main.gameObject.GetComponent<GammaCorrection>();
					gammaCorrection.color = new Color(HOEngine.gammaCorrection, HOEngine.gammaCorrection, HOEngine.gammaCorrection, 0);
					// Below 0.5, Burn mode gets a grey of 0.5 + value (0.2 gives 0.7). Above 0.5,
					// Overlay mode gets value - 0.5 (0.8 gives 0.3).
					if(HOEngine.gammaCorrection < 0.5f)
					{
						gammaCorrection.blendMode = GammaCorrection.OverlayBlendMode.Burn;
						gammaCorrection.color = new Color(0.5f + HOEngine.gammaCorrection, 0.5f + HOEngine.gammaCorrection, 0.5f+HOEngine.gammaCorrection, 0);
					}
					else
					{
						gammaCorrection.blendMode = GammaCorrection.OverlayBlendMode.OverlayMode;
						gammaCorrection.color = new Color(HOEngine.gammaCorrection-0.5f, HOEngine.gammaCorrection-0.5f, HOEngine.gammaCorrection-0.5f, 0);
					}
					
					// Bloom is switched off again on every gamma change, as in Awake.
					BloomAndLensFlares bloomLens = Camera.main.GetComponent<BloomAndLensFlares>();
					if(bloomLens != null)
						bloomLens.enabled = false;

					Bloom bloom = Camera.main.GetComponent<Bloom>();
					if(bloom != null)
						bloom.enabled = false;
				}
			}
		}
		
		// Name entry runs only while the first-run dialogue or the new-profile window is open.
		if(activeWindow == wFirstDialogue || activeWindow == wProfile)
		{
			label3D.text = labelString;
			
			// The keyboard text is taken only when it is done and the current name is under 15
			// characters. FilterAllowedChar returns empty when the first character is not a letter
			// or digit.
			if(inputString.Length < MAXCHARS && keyboard != null && keyboard.done)
			{
				
				inputString = FilterAllowedChar(keyboard.text);
				keyboard = null;
			}
			
			// Keeps at most MAXCHARS characters; 20 typed characters become the first 15.
			inputString = (inputString.Length < MAXCHARS)? inputString : inputString.Substring(0, MAXCHARS);
			// Either the Return key or a newline in the text submits the name. The newline is
			// stripped first, and SaveProfileName also closes the window unless it rejects the
			// name.
			if (Input.GetKeyUp (KeyCode.Return) || inputString.Contains("\n"))
			{
				Ariel.Play("loginOk_sfx", Ariel.SoundType.SFX, "MENU", false, true);
				inputString = inputString.Replace("\n", string.Empty);
				SaveProfileName(inputString, iProfile);
			}
			// The cursor bar is appended only for display; inputString itself never holds it.
			textInput3D.text = inputString + (((int)textInputPulsar) % 2 == 0 ? "|" : string.Empty);
			textInputPulsar += Time.deltaTime*3;
		}
	}
	
	
	/// <summary>
	/// Resets a slot to the "null" sentinel for name, act and saved data.
	/// </summary>
	public void DeleteProfile(int profile)
	{
		HOEngine.profileList[profile] = new Profile();
		HOEngine.profileList[profile].profileAct = "null";
		HOEngine.profileList[profile].profileName = "null";
		HOEngine.profileList[profile].profileXml = "null";
		
		// Keys use the slot number plus one, so slot 2 writes "profile03Name". The values come
		// from the currentProfile entry, which is the reset slot when the confirm window's Ok
		// handler calls this, since it passes currentProfile.
		PlayerPrefs.SetString("profile0"+(profile+1)+"Name", HOEngine.profileList[HOEngine.currentProfile].profileName);
		PlayerPrefs.SetString("profile0"+(profile+1)+"Xml", HOEngine.profileList[HOEngine.currentProfile].profileXml);
		PlayerPrefs.SetString("profile0"+(profile+1)+"Act", HOEngine.profileList[HOEngine.currentProfile].profileAct);
		
		// The new current slot is the first named one in the order 0, 1, 2; with slots 0 and 1
		// empty and slot 2 named, it becomes 2. When all three are empty, currentProfile is left
		// unchanged and the first-run path runs.
		bool allZeroProfiles = false;
		if(HOEngine.profileList[0].profileName != "null")
			HOEngine.currentProfile = 0;
		else if(HOEngine.profileList[1].profileName != "null")
			HOEngine.currentProfile = 1;
		else if(HOEngine.profileList[2].profileName != "null")
			HOEngine.currentProfile = 2;
		else{
			allZeroProfiles = true;
		}
		PlayerPrefs.SetInt("currentProfile", HOEngine.currentProfile);
		PlayerPrefs.Save();
		
		Ariel.Play("menuWindowClose_sfx", Ariel.SoundType.SFX, "MENU", false, true);
		// The confirm window is hidden at once, without the close tween, before the next window
		// opens.
		activeWindow.SetActiveRecursively(false);
		activeWindow = null;
		
		if(allZeroProfiles)
		{
			//FIRST ACCESS
			OpenMenuWindow(wFirstDialogue, new Vector3(0, 1, 0));
			
			// GameObject.Find only returns active objects, so the label is looked up after
			// OpenMenuWindow has activated the dialogue.
			label3D = GameObject.Find("Profile_name").GetComponent<TextMesh>();
			textInput3D = label3D;
			label3D.text = string.Empty;
			labelString = string.Empty;
			inputString = string.Empty;
			
			keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, false, false, true);
		}
		else{
			OpenMenuWindow(wProfileList, new Vector3(0, 1, 0));
			// Moves the check mark under the checkbox named after the current slot plus one, 0.01
			// in front of it.
			GameObject.Find("Checkbox_diamond").transform.parent = GameObject.Find("Checkbox"+(HOEngine.currentProfile+1)).transform; 
			GameObject.Find("Checkbox_diamond").transform.localPosition = new Vector3(0,0, -0.01f);
			
			// Each empty slot shows its translated placeholder instead of the "null" sentinel.
			TextMesh profile1Text = GameObject.Find("Profile01_name_text").GetComponent<TextMesh>();
			profile1Text.text = HOEngine.profileList[0].profileName;
			if(profile1Text.text == "null")
			{
				profile1Text.text = TranslationManager.GetTranslatedName("Profile01_name_text");
			}
			
			
			TextMesh profile2Text = GameObject.Find("Profile02_name_text").GetComponent<TextMesh>();
			profile2Text.text = HOEngine.profileList[1].profileName;
			
			if(profile2Text.text == "null")
			{
				profile2Text.text = TranslationManager.GetTranslatedName("Profile02_name_text");
			}
			
			
			TextMesh profile3Text = GameObject.Find("Profile03_name_text").GetComponent<TextMesh>();
			profile3Text.text = HOEngine.profileList[2].profileName;
			
			if(profile3Text.text == "null")
			{
				profile3Text.text = TranslationManager.GetTranslatedName("Profile03_name_text");
			}
			
			profileText2.text = HOEngine.profileList[HOEngine.currentProfile].profileName;
		}
	}
	
	public void SaveProfileName(string name, int profile)
	{
		// An empty submission is saved under the default name "BlackGuest".
		if(name == string.Empty)
			name = "BlackGuest";
		
		if(!HOEngine.firstPlay)
		{
			// Outside the first run, a name already used by any slot is dropped with no message,
			// and the window stays open.
			if(name == HOEngine.profileList[0].profileName ||
			   name == HOEngine.profileList[1].profileName ||
			   name == HOEngine.profileList[2].profileName	)
			{
				return;
			}
		}
		
		// Out-of-range slots are pulled into 0 to 2, so 5 becomes 2. Whatever was in the slot is
		// replaced by a fresh Profile with no act or data.
		profile = Mathf.Clamp(profile, 0, 2);
		HOEngine.currentProfile = profile;	
		PlayerPrefs.SetInt("currentProfile", profile);
		HOEngine.profileList[profile] = new Profile();

		HOEngine.profileList[profile].profileName = name;
		HOEngine.profileList[profile].profileXml = "null";
		HOEngine.profileList[profile].profileAct = "null";

		Debug.Log("profile0"+(profile+1)+"Name");

		PlayerPrefs.SetString("profile0"+(profile+1)+"Name", name);
		PlayerPrefs.SetString("profile0"+(profile+1)+"Xml", "null");
		PlayerPrefs.SetString("profile0"+(profile+1)+"Act", "null");
		PlayerPrefs.Save();
		// The first run is marked as done both in memory and in PlayerPrefs.
		HOEngine.firstPlay = false;
		PlayerPrefs.SetInt("firstPlayMaster", 1);
		
		profileText2.text = name;
		// A new profile has no act yet, so the Play label goes back from Continue to Play.
		GameObject.Find("Play_text").GetComponent<TextMesh>().text = TranslationManager.GetTranslatedName("Play_text");
		
		// Same close as Cancel and Ok: over 0.15 s the window shrinks to 0.1 and moves to
		// lastButtonPos, the blur fades out, and OnCloseWindowComplete deactivates it.
		windowHashScale2 = iTween.Hash("name", "windowMove", "scale", new Vector3(0.1f, 0.1f, 1), "time", 0.15f);
		windowHashMove2 = iTween.Hash("name", "windowMove", "position", (lastButtonPos), "time", 0.15f, "islocal", true, "oncomplete", "OnCloseWindowComplete", "oncompletetarget", gameObject, "oncompleteparams", new object());
		iTween.ValueTo(gameObject, blurHash2); 
		iTween.ScaleTo(activeWindow, windowHashScale2);
		iTween.MoveTo(activeWindow, windowHashMove2);
	}
	
	public void StartFirstGameDialgoue()
	{
		// Shows the dialogue directly, without OpenMenuWindow's grow tween. It needs blurFx and
		// blurHash, which Start sets before calling it.
		Debug.Log("Stating first window");
		
		if (activeWindow != null)
		{
			activeWindow.SetActiveRecursively(false);
		}
		
		activeWindow = wFirstDialogue;
		activeWindow.SetActiveRecursively(true);
		
		// Blur starts from zero and is enabled before the fade-in tween drives it.
		blurFx.blurSpread = 0;
		blurFx.iterations = 0;
		blurFx.enabled = true;
		iTween.ValueTo(gameObject, blurHash); 
		
		keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, false, false, true);
	}
	
	/// <summary>
	/// Mouse-0 down from InputManager for the main buttons. Nothing happens while any window is
	/// open.
	/// </summary>
	void OnClick(InputEventArgs e) 
	{
		
		if (e.hit_obj == null)
		return;
		
		if(activeWindow == null)
		{
			if (e.hit_obj == bExit)
			{
				OpenMenuWindow(wExit, e.hit_pos);
			}
			else if (e.hit_obj == bOptions)
			{
				OpenMenuWindow(wOptions, e.hit_pos);
				
				goSliderBar = sliderBackground.transform.parent.gameObject;
				// The window opens at a 0.1 scale and grows to 1 with the knobs on it, so the track's
				// limits (0.15 and 0.1 inside the bar at full size, as in Update) are scaled alike.
				float scale = wOptions.transform.localScale.x;
				
				// Each knob is placed from its stored volume, or from the gamma value for the
				// voice slider. For example, volume 0.5 on a bar from -1 to 1 at scale 1 gives
				// Lerp(-0.85, 0.9, 0.5) = 0.025.
				float knobX = sliderBackground.transform.position.x;
				// Each knob is placed at its stored value on its own bar's track.
				knobX = Mathf.Lerp(goSliderBar.renderer.bounds.min.x + 0.15f*scale, goSliderBar.renderer.bounds.max.x - 0.1f*scale, Ariel.GetVolume(Ariel.SoundType.BACK));
				sliderBackground.transform.position = new Vector3(knobX, sliderBackground.transform.position.y, sliderBackground.transform.position.z);
				
				
				goSliderBar = sliderSfx.transform.parent.gameObject;
				knobX = Mathf.Lerp(goSliderBar.renderer.bounds.min.x + 0.15f*scale, goSliderBar.renderer.bounds.max.x - 0.1f*scale, Ariel.GetVolume(Ariel.SoundType.SFX));
				sliderSfx.transform.position = new Vector3(knobX, sliderSfx.transform.position.y, sliderSfx.transform.position.z);
				
				goSliderBar = sliderVoice.transform.parent.gameObject;
				knobX = Mathf.Lerp(goSliderBar.renderer.bounds.min.x + 0.15f*scale, goSliderBar.renderer.bounds.max.x - 0.1f*scale, HOEngine.gammaCorrection);
				sliderVoice.transform.position = new Vector3(knobX, sliderVoice.transform.position.y, sliderVoice.transform.position.z);
				
				// The mute check mark is visible exactly when audio is muted.
				GameObject.Find("Checkbox_diamond_mute").renderer.enabled = Ariel._mute;
			}
			else if(e.hit_obj == bPlay)
			{
				// A slot with a saved act skips the Play window and loads the game straight away.
				// A missing difficulty key reads as "Easy", and any unknown string also stays
				// EASY.
				if(HOEngine.profileList[HOEngine.currentProfile].profileAct != "null")
				{
					Difficulty difficulty = Difficulty.EASY;
					string read = PlayerPrefs.GetString("profile0"+(HOEngine.currentProfile+1)+"Difficulty", "Easy");
						if(read == "Easy")
							difficulty = Difficulty.EASY;
						else if(read == "Normal")
							difficulty = Difficulty.NORMAL;
						else if(read == "Hard")
							difficulty = Difficulty.HARD;
					HOEngine.difficulty = difficulty; 
					HOEngine._instance.SetDifficilty(difficulty);
					HOEngine.LoadGame();
				}
				else
				{
					OpenMenuWindow(wPlay, e.hit_pos);
				}
			}
			else if(e.hit_obj == bExtra)
			{
				OpenMenuWindow(wExtra, e.hit_pos);
			}
			else if(e.hit_obj == bProfileList)
			{
				OpenMenuWindow(wProfileList, e.hit_pos);
				// Moves the check mark onto the current slot's checkbox, as DeleteProfile does
				// when returning to the list.
				GameObject.Find("Checkbox_diamond").transform.parent = GameObject.Find("Checkbox"+(HOEngine.currentProfile+1)).transform;
				GameObject.Find("Checkbox_diamond").transform.localPosition = new Vector3(0,0, -0.01f);
			
				TextMesh profile1Text = GameObject.Find("Profile01_name_text").GetComponent<TextMesh>();
				profile1Text.text = HOEngine.profileList[0].profileName;
			
				if(profile1Text.text == "null")
				{
					profile1Text.text = TranslationManager.GetTranslatedName("Profile01_name_text");
				}
			
			
				TextMesh profile2Text = GameObject.Find("Profile02_name_text").GetComponent<TextMesh>();
				profile2Text.text = HOEngine.profileList[1].profileName;
			
				if(profile2Text.text == "null")
				{
					profile2Text.text = TranslationManager.GetTranslatedName("Profile02_name_text");
				}
			
			
				TextMesh profile3Text = GameObject.Find("Profile03_name_text").GetComponent<TextMesh>();
				profile3Text.text = HOEngine.profileList[2].profileName;
			
				if(profile3Text.text == "null")
				{
					profile3Text.text = TranslationManager.GetTranslatedName("Profile03_name_text");
				}
			}
			else if(e.hit_obj == okPlay)
			{
				((Camera.main.GetComponent("BlurEffect")) as BlurEffect).enabled = true;
				
				// Blur is enabled, the next scene by build index is loaded, and then the next
				// logic scene.
				Application.LoadLevel(Application.loadedLevel + 1);
				LogicManager.LoadNextLogicScene();
			}
			else if(e.hit_obj == bFacebook && HOEngine.enableWeblinks)
			{
				// The external links open only while HOEngine.enableWeblinks is set.
				Application.OpenURL("https://www.facebook.com/lorvevik");
			}
			else if(e.hit_obj == bTwitter && HOEngine.enableWeblinks)
			{
				Application.OpenURL("https://twitter.com/Lorvevik_off");
			
			}
		}
	}
	
	
	/// <summary>
	/// Mouse-0 down from Interface for controls inside windows, matched by object name. Only the
	/// extras icons also check which window is open.
	/// </summary>
	void OnWindowClick(InputEventArgs e) 
	{
		if(e.hit_obj == null)
			return;
			
		// Pressing any knob starts a drag. Its parent becomes the bar that Update clamps against.
		if(e.hit_obj.name == "Slider_pomello")
		{
			Debug.Log("Start dragging slider");
			goSliderDragged = e.hit_obj;
			goSliderBar = goSliderDragged.transform.parent.gameObject;
			isDragginSlider = true;
		}
		
		// Opens a keyboard when there is none or the previous one has closed.
		if(e.hit_obj.name == "Keyboard_button")
		{
			if(keyboard == null)
			{
				keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, false, false, true);
			}
			else if(!keyboard.active)
			{
				
				keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, false, false, true);
				
			}
		}
		
		
		//extras
		if(activeWindow == wExtra)
		{
			// Every icon sets isVideoExtra so that Start reopens Extras on return, then loads its
			// scene by name. Locked icons have their colliders turned off by OpenMenuWindow, so
			// they cannot be clicked.
			if(e.hit_obj.name == "CSintro_icon")
			{
				HOEngine.isVideoExtra = true;
				Application.LoadLevel("SHNO01_SCENE01");
			}
			else if(e.hit_obj.name == "CScredits_icon")
			{
				HOEngine.isVideoExtra = true;
				Application.LoadLevel("CREDITS");
			}
			else if(e.hit_obj.name == "CS01_icon")
			{
				HOEngine.isVideoExtra = true;
				Application.LoadLevel("CS01");
			}
			else if(e.hit_obj.name == "CS02_icon")
			{
				HOEngine.isVideoExtra = true;
				Application.LoadLevel("CS02");
			}
			else if(e.hit_obj.name == "CS03_icon")
			{
				HOEngine.isVideoExtra = true;
				Application.LoadLevel("CS02_PRIGIONI");
			}
			else if(e.hit_obj.name == "CS04_icon")
			{
				HOEngine.isVideoExtra = true;
				Application.LoadLevel("CS03");
			}
			else if(e.hit_obj.name == "CS05_icon")
			{
				HOEngine.isVideoExtra = true;
				Application.LoadLevel("CS04");
			}
			else if(e.hit_obj.name == "CS06_icon")
			{
				HOEngine.isVideoExtra = true;
				Application.LoadLevel("CS06");
			}
			else if(e.hit_obj.name == "CS07_icon")
			{
				HOEngine.isVideoExtra = true;
				Application.LoadLevel("CS05_INTERNOMACCHINA");
			}
			else if(e.hit_obj.name == "CS08_icon")
			{
				HOEngine.isVideoExtra = true;
				Application.LoadLevel("CS05");
			}
			else if(e.hit_obj.name == "CS09_icon")
			{
				HOEngine.isVideoExtra = true;
				Application.LoadLevel("CS05_ESPLOSIONE");
			}
			else if(e.hit_obj.name == "CS10_icon")
			{
				HOEngine.isVideoExtra = true;
				Application.LoadLevel("CS05_INTERNOMACCHINA2");
			}
			else if(e.hit_obj.name == "CS11_icon")
			{
				HOEngine.isVideoExtra = true;
				Application.LoadLevel("CS06_BLITZ");
			}
			else if(e.hit_obj.name == "CS12_icon")
			{
				HOEngine.isVideoExtra = true;
				Application.LoadLevel("CS07_FINALE");
			}
		}
	}
	
	void OnWindowClickUp(InputEventArgs e) 
	{
		// Releasing a drag only ends the drag; it never presses the control under the pointer.
		if(isDragginSlider)
		{
			isDragginSlider = false;
			goSliderDragged = null;
			goSliderBar = null;
			return;
		}
		
		if(e.hit_obj == null)
			return;
		
		// Swallows the first release after a window opens; see currentWindowIsAnimatig.
		if(currentWindowIsAnimatig)
		{
			currentWindowIsAnimatig = false;
			return;
		}
		
		
		if(e.hit_obj.name == "Cancel_button")//close window...
		{	
			Ariel.Play("menuWindowCancel_sfx", Ariel.SoundType.SFX, "MENU", false, true);
			
			// These windows, and any window not named in this chain such as Extras, fall through
			// to the shared close tween. The profile list hides its delete buttons first.
			if(activeWindow == wExit || activeWindow == wOptions || activeWindow == wPlay || activeWindow == wProfile)
			{}
			else if(activeWindow == wProfileList)
			{
				GameObject.Find("DeleteProfile1_button").renderer.enabled = false;
				GameObject.Find("DeleteProfile1_button").collider.enabled =false;
				GameObject.Find("DeleteProfile1_text").renderer.enabled = false;
				GameObject.Find("DeleteProfile2_button").renderer.enabled = false;
				GameObject.Find("DeleteProfile2_button").collider.enabled =false;
				GameObject.Find("DeleteProfile2_text").renderer.enabled = false;
				GameObject.Find("DeleteProfile3_button").renderer.enabled = false;
				GameObject.Find("DeleteProfile3_button").collider.enabled =false;
				GameObject.Find("DeleteProfile3_text").renderer.enabled = false;
			}
			else if(activeWindow == wConfirm)
			{
				//Return to load game...
				Ariel.Play("menuWindowClose_sfx", Ariel.SoundType.SFX, "MENU", false, true);
				activeWindow.SetActiveRecursively(false);
				activeWindow = null;
				OpenMenuWindow(wProfileList, e.hit_pos);
				return;
			}
			
			windowHashScale2 = iTween.Hash("name", "windowMove", "scale", new Vector3(0.1f, 0.1f, 1), "time", 0.15f);
			windowHashMove2 = iTween.Hash("name", "windowMove", "position", (lastButtonPos), "time", 0.15f, "islocal", true, "oncomplete", "OnCloseWindowComplete", "oncompletetarget", gameObject, "oncompleteparams", new object());
			
			iTween.ValueTo(gameObject, blurHash2); 
			iTween.ScaleTo(activeWindow, windowHashScale2);
			iTween.MoveTo(activeWindow, windowHashMove2);
		}
		
		
		if(e.hit_obj.name == "Ok_button")
		{	
			Ariel.Play("loginOk_sfx", Ariel.SoundType.SFX, "MENU", false, true);
			
			// Exit quits and Play loads the next level. Options and Extras fall through to the
			// shared close tween.
			if(activeWindow == wExit)
			{
				Application.Quit();
			}
			else if(activeWindow == wOptions || activeWindow == wPlay  || activeWindow == wExtra)
			{
				if(activeWindow == wPlay)
				{
					Application.LoadLevel(Application.loadedLevel + 1);
					LogicManager.LoadNextLogicScene();
					return;
				}
			}
			
			if(activeWindow == wFirstDialogue)
			{
				// The first-run name always goes to slot 0. SaveProfileName closes the window
				// itself, so this returns before the shared close.
				SaveProfileName(inputString, 0);
				
				return;
			}
			else if(activeWindow == wProfile)
			{
				SaveProfileName(inputString, iProfile);
				textInput3D.text = string.Empty;
				return;
			}
			else if(activeWindow == wProfileList)
			{
				GameObject.Find("DeleteProfile1_button").renderer.enabled = false;
				GameObject.Find("DeleteProfile1_button").collider.enabled =false;
				GameObject.Find("DeleteProfile1_text").renderer.enabled = false;
				GameObject.Find("DeleteProfile2_button").renderer.enabled = false;
				GameObject.Find("DeleteProfile2_button").collider.enabled =false;
				GameObject.Find("DeleteProfile2_text").renderer.enabled = false;
				GameObject.Find("DeleteProfile3_button").renderer.enabled = false;
				GameObject.Find("DeleteProfile3_button").collider.enabled =false;
				GameObject.Find("DeleteProfile3_text").renderer.enabled = false;
			}
			else if(activeWindow == wConfirm)
			{
				// Deletes the selected slot; a delete button is shown only for the slot picked in
				// the list.
				DeleteProfile(HOEngine.currentProfile);
				return;
			}
			
			windowHashScale2 = iTween.Hash("name", "windowMove", "scale", new Vector3(0.1f, 0.1f, 1), "time", 0.15f);
			windowHashMove2 = iTween.Hash("name", "windowMove", "position", (lastButtonPos), "time", 0.15f, "islocal", true, "oncomplete", "OnCloseWindowComplete", "oncompletetarget", gameObject, "oncompleteparams", new object());
			
			iTween.ValueTo(gameObject, blurHash2); 
			iTween.ScaleTo(activeWindow, windowHashScale2);
			iTween.MoveTo(activeWindow, windowHashMove2);
		}
		
		if(e.hit_obj.name == "Checkbox")//music mute or difficulty...
		{
			// Defaults to the main check mark. A Mute checkbox uses its own mark and toggles mute
			// to match that mark's visibility.
			GameObject checkDiamond = GameObject.Find("Checkbox_diamond");
			
			if(e.hit_obj.tag == "Mute")
			{
				checkDiamond = GameObject.Find("Checkbox_diamond_mute");
				checkDiamond.renderer.enabled = !checkDiamond.renderer.enabled;
				Ariel.SetMute(checkDiamond.renderer.enabled);
			}
			
			
			
			// Places the mark 0.01 in front of the clicked box and spawns the particle 0.25 in
			// front of the mark.
			Vector3 checkPos = e.hit_obj.transform.position;
			checkPos.z -= 0.01f;
			checkDiamond.transform.position = checkPos;
			
			Instantiate(ckeckParticle, new Vector3(checkDiamond.transform.position.x, checkDiamond.transform.position.y, checkDiamond.transform.position.z-0.25f), checkDiamond.transform.rotation);
			
			
			// Starts at the Easy text and is replaced only for the three difficulty tags.
			Vector3 pos = easyText.renderer.bounds.center;
			
			// Each difficulty sets the matching help timer and saves its string under the current
			// slot's "Difficulty" key, which the Play button reads back.
			if(e.hit_obj.tag == "Easy")
			{
				pos = easyText.renderer.bounds.center;
				HOEngine.difficulty = Difficulty.EASY;
				HOEngine.profileList[HOEngine.currentProfile].profileDifficulty = "Easy";
				HOEngine._instance.helpTimer = HOEngine._instance.HELPTIMER_EASY;
				PlayerPrefs.SetString("profile0"+(HOEngine.currentProfile+1)+"Difficulty", "Easy");
				PlayerPrefs.Save();
			}
			else if(e.hit_obj.tag == "Normal")
			{
				pos = normalText.renderer.bounds.center;
				HOEngine.difficulty = Difficulty.NORMAL;
				HOEngine.profileList[HOEngine.currentProfile].profileDifficulty = "Normal";
				HOEngine._instance.helpTimer = HOEngine._instance.HELPTIMER_NORMAL;
				PlayerPrefs.SetString("profile0"+(HOEngine.currentProfile+1)+"Difficulty", "Normal");
				PlayerPrefs.Save();
			}
			else if(e.hit_obj.tag == "Hard")
			{
				pos = hardText.renderer.bounds.center;
				HOEngine.difficulty = Difficulty.HARD;
				HOEngine.profileList[HOEngine.currentProfile].profileDifficulty = "Hard";
				HOEngine._instance.helpTimer = HOEngine._instance.HELPTIMER_HARD;
				PlayerPrefs.SetString("profile0"+(HOEngine.currentProfile+1)+"Difficulty", "Hard");
				PlayerPrefs.Save();
			}
			
			difficultyParticle.transform.position = pos;
		}
		
		// All three delete buttons lead to the same confirm window; the slot to delete is taken
		// from currentProfile.
		if(e.hit_obj.name == "DeleteProfile1_button")
		{
			Ariel.Play("menuWindowClose_sfx", Ariel.SoundType.SFX, "MENU", false, true);
			activeWindow.SetActiveRecursively(false);
			activeWindow = null;
			OpenMenuWindow(wConfirm, e.hit_pos);
			return;
		}
		
		if(e.hit_obj.name == "DeleteProfile2_button")
		{
			Ariel.Play("menuWindowClose_sfx", Ariel.SoundType.SFX, "MENU", false, true);
			activeWindow.SetActiveRecursively(false);
			activeWindow = null;
			OpenMenuWindow(wConfirm, e.hit_pos);
			return;
		}
		
		if(e.hit_obj.name == "DeleteProfile3_button")
		{
			Ariel.Play("menuWindowClose_sfx", Ariel.SoundType.SFX, "MENU", false, true);
			activeWindow.SetActiveRecursively(false);
			activeWindow = null;
			OpenMenuWindow(wConfirm, e.hit_pos);
			return;
		}
		
		
		
		
		if(e.hit_obj.name == "Checkbox1")//.profile01
		{
			// An empty slot opens the name window for that slot. The label is looked up only after
			// the window is active, because GameObject.Find skips inactive objects.
			if(HOEngine.profileList[0].profileName == "null")
			{
				iProfile = 0;
				Ariel.Play("menuWindowClose_sfx", Ariel.SoundType.SFX, "MENU", false, true);
				activeWindow.SetActiveRecursively(false);
				activeWindow = null;
				OpenMenuWindow(wProfile, e.hit_pos);
				
				keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, false, false, true);
				
				label3D = GameObject.Find("Profile_name2").GetComponent<TextMesh>();
				
				textInput3D = label3D;
				
				label3D.text = string.Empty;
				labelString = string.Empty;
				inputString = string.Empty;
			}
			else
			{
				// A named slot becomes current and is saved. Only its own delete button is shown,
				// and the Play label follows whether it has a saved act.
				GameObject checkDiamond = GameObject.Find("Checkbox_diamond");
				
				checkDiamond.transform.parent = GameObject.Find("Checkbox1").transform; 
				checkDiamond.transform.localPosition = new Vector3(0,0, -0.01f);
				
				Instantiate(ckeckParticle, new Vector3(checkDiamond.transform.position.x, checkDiamond.transform.position.y, checkDiamond.transform.position.z-0.25f), checkDiamond.transform.rotation);
				HOEngine.currentProfile = 0;
				profileText2.text = HOEngine.profileList[0].profileName;
				PlayerPrefs.SetInt("currentProfile", 0);
				PlayerPrefs.Save();
				
				GameObject.Find("DeleteProfile1_button").renderer.enabled = true;
				GameObject.Find("DeleteProfile1_button").collider.enabled =true;
				GameObject.Find("DeleteProfile1_text").renderer.enabled = true;
				GameObject.Find("DeleteProfile2_button").renderer.enabled = false;
				GameObject.Find("DeleteProfile2_button").collider.enabled =false;
				GameObject.Find("DeleteProfile2_text").renderer.enabled = false;
				GameObject.Find("DeleteProfile3_button").renderer.enabled = false;
				GameObject.Find("DeleteProfile3_button").collider.enabled =false;
				GameObject.Find("DeleteProfile3_text").renderer.enabled = false;
				
				if(HOEngine.profileList[HOEngine.currentProfile].profileAct != "null")
				{
					GameObject.Find("Play_text").GetComponent<TextMesh>().text = TranslationManager.GetTranslatedName("Continue_text");//metti il testo sul play come continua...
				}
				else
				{
					GameObject.Find("Play_text").GetComponent<TextMesh>().text = TranslationManager.GetTranslatedName("Play_text");
				}
			}
		}
		
		
		if(e.hit_obj.name == "Checkbox2")//.profile02
		{
			// Same as slot 1, for slot index 1.
			if(HOEngine.profileList[1].profileName == "null")
			{
				iProfile = 1;
				Ariel.Play("menuWindowClose_sfx", Ariel.SoundType.SFX, "MENU", false, true);
				activeWindow.SetActiveRecursively(false);
				activeWindow = null;
				OpenMenuWindow(wProfile, e.hit_pos);
				
				keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, false, false, true);
				
				label3D = GameObject.Find("Profile_name2").GetComponent<TextMesh>();
				textInput3D = label3D;
				label3D.text = string.Empty;
				labelString = string.Empty;
				inputString = string.Empty;
				
			}
			else
			{
				GameObject checkDiamond = GameObject.Find("Checkbox_diamond");
				
				checkDiamond.transform.parent = GameObject.Find("Checkbox2").transform; 
				checkDiamond.transform.localPosition = new Vector3(0,0, -0.01f);
				
				Instantiate(ckeckParticle, new Vector3(checkDiamond.transform.position.x, checkDiamond.transform.position.y, checkDiamond.transform.position.z-0.25f), checkDiamond.transform.rotation);
				HOEngine.currentProfile = 1;
				profileText2.text = HOEngine.profileList[1].profileName;
				PlayerPrefs.SetInt("currentProfile",1);
				PlayerPrefs.Save();
				
				GameObject.Find("DeleteProfile1_button").renderer.enabled = false;
				GameObject.Find("DeleteProfile1_button").collider.enabled =false;
				GameObject.Find("DeleteProfile1_text").renderer.enabled = false;
				GameObject.Find("DeleteProfile2_button").renderer.enabled = true;
				GameObject.Find("DeleteProfile2_button").collider.enabled =true;
				GameObject.Find("DeleteProfile2_text").renderer.enabled = true;
				GameObject.Find("DeleteProfile3_button").renderer.enabled = false;
				GameObject.Find("DeleteProfile3_button").collider.enabled =false;
				GameObject.Find("DeleteProfile3_text").renderer.enabled = false;
				
				if(HOEngine.profileList[HOEngine.currentProfile].profileAct != "null")
				{
					GameObject.Find("Play_text").GetComponent<TextMesh>().text = TranslationManager.GetTranslatedName("Continue_text");//metti il testo sul play come continua...
				}
				else
				{
					GameObject.Find("Play_text").GetComponent<TextMesh>().text = TranslationManager.GetTranslatedName("Play_text");
				}
			}
		}
		
		
		if(e.hit_obj.name == "Checkbox3")//.profile03
		{
			// Same as slot 1, for slot index 2.
			if(HOEngine.profileList[2].profileName == "null")
			{
				iProfile = 2;
				Ariel.Play("menuWindowClose_sfx", Ariel.SoundType.SFX, "MENU", false, true);
				activeWindow.SetActiveRecursively(false);
				activeWindow = null;
				OpenMenuWindow(wProfile, e.hit_pos);
				
				keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, false, false, true);
				label3D = GameObject.Find("Profile_name2").GetComponent<TextMesh>();
				textInput3D = label3D;
				label3D.text = string.Empty;
				labelString = string.Empty;
				inputString = string.Empty;
			}
			else
			{
				GameObject checkDiamond = GameObject.Find("Checkbox_diamond");
				checkDiamond.transform.parent = GameObject.Find("Checkbox3").transform; 
				checkDiamond.transform.localPosition = new Vector3(0,0, -0.01f);
				
				Instantiate(ckeckParticle, new Vector3(checkDiamond.transform.position.x, checkDiamond.transform.position.y, checkDiamond.transform.position.z-0.25f), checkDiamond.transform.rotation);
				HOEngine.currentProfile = 2;
				profileText2.text = HOEngine.profileList[2].profileName;
				PlayerPrefs.SetInt("currentProfile", 2);
				PlayerPrefs.Save();
				
				GameObject.Find("DeleteProfile1_button").renderer.enabled = false;
				GameObject.Find("DeleteProfile1_button").collider.enabled =false;
				GameObject.Find("DeleteProfile1_text").renderer.enabled = false;
				GameObject.Find("DeleteProfile2_button").renderer.enabled = false;
				GameObject.Find("DeleteProfile2_button").collider.enabled =false;
				GameObject.Find("DeleteProfile2_text").renderer.enabled = false;
				GameObject.Find("DeleteProfile3_button").renderer.enabled = true;
				GameObject.Find("DeleteProfile3_button").collider.enabled =true;
				GameObject.Find("DeleteProfile3_text").renderer.enabled = true;
				
				if(HOEngine.profileList[HOEngine.currentProfile].profileAct != "null")
				{
					GameObject.Find("Play_text").GetComponent<TextMesh>().text = TranslationManager.GetTranslatedName("Continue_text");//metti il testo sul play come continua...
				}
				else
				{
					GameObject.Find("Play_text").GetComponent<TextMesh>().text = TranslationManager.GetTranslatedName("Play_text");
				}
			}
		}
		
	}
	
	/// <summary>
	/// Called when the close move tween completes. Clearing activeWindow lets OnClick handle the
	/// main buttons again.
	/// </summary>
	public void OnCloseWindowComplete(object obj)
	{
		Ariel.Play("menuWindowClose_sfx", Ariel.SoundType.SFX, "MENU", false, true);
		activeWindow.SetActiveRecursively(false);
		activeWindow = null;
	}
	
	void OnOver(MouseOverArgs e){}
	
	
	/// <summary>
	/// Invoked 0.35 s after opening, matching the grow tween's length.
	/// </summary>
	public void OpenMenuWindowComplete(){currentWindowIsAnimatig = false;}
	
	/// <summary>
	/// The window starts at 0.1 scale on the click position and grows to full size at local (0, 1,
	/// 0) over 0.35 s. That start position is kept in lastButtonPos for the close.
	/// </summary>
	public void OpenMenuWindow(GameObject goWindow, Vector3 pos)
	{
		activeWindow = goWindow;
		currentWindowIsAnimatig = true;
		
		((Camera.main.GetComponent("BlurEffect")) as BlurEffect).enabled = true;
		
		Ariel.Play("menuWindowOpen_sfx", Ariel.SoundType.SFX, "MENU", false, true);
		
		
		iTween.ValueTo(gameObject, blurHash); 
		
		windowHashScale = iTween.Hash("name", "windowMove", "scale", new Vector3(1f,1f,1), "time", 0.35f);
		windowHashMove = iTween.Hash("name", "windowMove", "position", (new Vector3(0, 1, 0)), "time", 0.35f, "islocal", true);
		activeWindow.transform.localScale = new Vector3(0.1f,0.1f,1);
		activeWindow.transform.position = pos;
		lastButtonPos = pos;
		
		if (activeWindow != null)
		{
			// Switching off and then on with all children leaves every child active, whatever
			// state it was left in. Renderer and collider flags are not reset by this, so the
			// blocks below set them.
			activeWindow.SetActiveRecursively(false);
		}
		
		activeWindow.SetActiveRecursively(true);
		
		iTween.ScaleTo(goWindow, windowHashScale);
		iTween.MoveTo(goWindow, windowHashMove);
		
		Invoke("OpenMenuWindowComplete", 0.35f);
		
		
		if(goWindow == wExtra)
		{
			
			// Locked icons are tinted half grey at half alpha and lose their collider; unlocked
			// ones are white and clickable.
			Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			
			GameObject item = GameObject.Find("CS01_icon");
			if(HOEngine.CS01_unlocked)
			{
				item.collider.enabled = true;
				item.GetComponent<tk2dSprite>().color = Color.white;
			}
			else
			{
				item.collider.enabled = false;
				item.GetComponent<tk2dSprite>().color = color;
			}
			
			item = GameObject.Find("CS02_icon");
			if(HOEngine.CS02_unlocked)
			{
				item.collider.enabled = true;
				item.GetComponent<tk2dSprite>().color = Color.white;
			}
			else
			{
				item.collider.enabled = false;
				item.GetComponent<tk2dSprite>().color = color;
			}
			
			item = GameObject.Find("CS03_icon");
			if(HOEngine.CS03_unlocked)
			{
				item.collider.enabled = true;
				item.GetComponent<tk2dSprite>().color = Color.white;
			}
			else
			{
				item.collider.enabled = false;
				item.GetComponent<tk2dSprite>().color = color;
			}
			
			item = GameObject.Find("CS04_icon");
			if(HOEngine.CS04_unlocked)
			{
				item.collider.enabled = true;
				item.GetComponent<tk2dSprite>().color = Color.white;
			}
			else
			{
				item.collider.enabled = false;
				item.GetComponent<tk2dSprite>().color = color;
			}
			
			item = GameObject.Find("CS05_icon");
			if(HOEngine.CS05_unlocked)
			{
				item.collider.enabled = true;
				item.GetComponent<tk2dSprite>().color = Color.white;
			}
			else
			{
				item.collider.enabled = false;
				item.GetComponent<tk2dSprite>().color = color;
			}
			
			item = GameObject.Find("CS06_icon");
			if(HOEngine.CS06_unlocked)
			{
				item.collider.enabled = true;
				item.GetComponent<tk2dSprite>().color = Color.white;
			}
			else
			{
				item.collider.enabled = false;
				item.GetComponent<tk2dSprite>().color = color;
			}
			
			item = GameObject.Find("CS07_icon");
			if(HOEngine.CS07_unlocked)
			{
				item.collider.enabled = true;
				item.GetComponent<tk2dSprite>().color = Color.white;
			}
			else
			{
				item.collider.enabled = false;
				item.GetComponent<tk2dSprite>().color = color;
			}
			
			item = GameObject.Find("CS08_icon");
			if(HOEngine.CS08_unlocked)
			{
				item.collider.enabled = true;
				item.GetComponent<tk2dSprite>().color = Color.white;
			}
			else
			{
				item.collider.enabled = false;
				item.GetComponent<tk2dSprite>().color = color;
			}
			
			item = GameObject.Find("CS09_icon");
			if(HOEngine.CS09_unlocked)
			{
				item.collider.enabled = true;
				item.GetComponent<tk2dSprite>().color = Color.white;
			}
			else
			{
				item.collider.enabled = false;
				item.GetComponent<tk2dSprite>().color = color;
			}
			
			item = GameObject.Find("CS10_icon");
			if(HOEngine.CS10_unlocked)
			{
				item.collider.enabled = true;
				item.GetComponent<tk2dSprite>().color = Color.white;
			}
			else
			{
				item.collider.enabled = false;
				item.GetComponent<tk2dSprite>().color = color;
			}
		
			item = GameObject.Find("CS11_icon");
			if(HOEngine.CS11_unlocked)
			{
				item.collider.enabled = true;
				item.GetComponent<tk2dSprite>().color = Color.white;
			}
			else
			{
				item.collider.enabled = false;
				item.GetComponent<tk2dSprite>().color = color;
			}
			
			item = GameObject.Find("CS12_icon");
			if(HOEngine.CS12_unlocked)
			{
				item.collider.enabled = true;
				item.GetComponent<tk2dSprite>().color = Color.white;
			}
			else
			{
				item.collider.enabled = false;
				item.GetComponent<tk2dSprite>().color = color;
			}
		}
		else if (goWindow == wProfileList)
		{
			// The list opens with every delete button hidden. Selecting a named slot reveals that
			// slot's button.
			GameObject.Find("DeleteProfile1_button").renderer.enabled = false;
			GameObject.Find("DeleteProfile1_button").collider.enabled =false;
			GameObject.Find("DeleteProfile1_text").renderer.enabled = false;
			GameObject.Find("DeleteProfile2_button").renderer.enabled = false;
			GameObject.Find("DeleteProfile2_button").collider.enabled =false;
			GameObject.Find("DeleteProfile2_text").renderer.enabled = false;
			GameObject.Find("DeleteProfile3_button").renderer.enabled = false;
			GameObject.Find("DeleteProfile3_button").collider.enabled =false;
			GameObject.Find("DeleteProfile3_text").renderer.enabled = false;
			
		}
	}
	
	public void OnDragStart()
	{
		
	}
	
	//REGISTER TO INTERFACE
	public void OnEnable()
	{
		// Window controls come from Interface and main buttons from InputManager. Registration
		// follows the component being enabled.
		Interface.Mouse0DownAttach(new Interface.MouseButtonPressed(OnWindowClick));
		Interface.Mouse0UpAttach(new Interface.MouseButtonPressed(OnWindowClickUp));
		
		InputManager.Mouse0DownAttach(new InputManager.MouseButtonPressed(OnClick));
		InputManager.MouseOverAttach(new InputManager.MouseOver(OnOver));
	}
	//UNREGISTER FROM INTERFACE
	public void OnDisable()
	{
		// Each new delegate wraps the same method on the same object, so it compares equal and
		// removes the one added in OnEnable.
		Interface.Mouse0UpDetach(new Interface.MouseButtonPressed(OnWindowClickUp));
		Interface.Mouse0DownDetach(new Interface.MouseButtonPressed(OnWindowClick));
			
		InputManager.Mouse0DownDetach(new InputManager.MouseButtonPressed(OnClick));
		InputManager.MouseOverDetach(new InputManager.MouseOver(OnOver));
	}
	
	/// <summary>
	/// Only the first character is checked. The string is rejected as empty unless that character
	/// is an ASCII letter or digit, and otherwise the whole input comes back unchanged, so "a!b"
	/// stays "a!b".
	/// </summary>
	private string FilterAllowedChar(string input)
	{
		// Device specific. Might need to create a library of character to accept...
		
		if (input.Length > 0)
		{
			
			int code = input[0];
			if((code >= 65 && code <= 90) ||
			   (code >= 97 && code <= 122) ||
				(code >= 48 && code <= 57 ) )
			{
				
				// Discard escape or backspace.
				if (code == 27 || code == 8)
					return string.Empty;
				
				// Discard anything below a space.
				if(code < 48 && code != 32)
					return string.Empty;
			}
			else{
				return string.Empty;
			}
			
			// Random.Range with ints excludes the upper bound, so one of five sounds from
			// "login01_sfx" to "login05_sfx" plays.
			string file = "login0"+(UnityEngine.Random.Range(1, 6))+"_sfx";
			Debug.Log(file);
			Ariel.Play(file, Ariel.SoundType.SFX, "MENU", false, true);
		}
		// Empty input comes back as is, with no sound.
		return input;
		
	}
}
