/*
 * Runs in-game dialogues and monologues: it splits each line of text into parts that fit a text
 * mesh, spawns the speaking characters' prefabs in front of the GUI camera, and shows the parts
 * one at a time. StartDialogue or StartMonologue prepares the parts and sets a mode flag. Update
 * then advances through the parts on a click or a timer, fading characters in and out and calling
 * PrintText or PrintMonologueText. When the parts run out, StopDialogue or StopMonologue restores
 * the interface and tells LogicManager. Both modes share iDialogue, timer and timer_delay, and
 * Update checks the dialogue flag first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DialogueManager : MonoBehaviour
{
	/// <summary>
	/// Lines of the running dialogue; StartDialogue replaces them with the split parts, where
	/// consecutive parts of one line share its id.
	/// </summary>
	public List<fraseDialogo> currentDialogo;
	/// <summary>
	/// Buffer that RecursivelySplitDialogue appends each cut part to; it becomes currentDialogo.
	/// </summary>
	public List<fraseDialogo> tempDialogo;
	/// <summary>
	/// Same buffer for monologue parts, filled by RecursivelySplitMonologue and StartMonologue.
	/// </summary>
	public List<fraseDialogo> tempMonologo;
	public List<fraseDialogo> currentSplittedMonologue;
	public fraseDialogo currentMonologue;
	/// <summary>
	/// Spawned character objects keyed by character name; speakers without an entry are looked up
	/// in the scene by name instead.
	/// </summary>
	public Dictionary<string, GameObject> currentChars;
	
	/// <summary>
	/// Speaker of the last shown dialogue part; null before the first part, so Update fades the
	/// first speaker in without fading anyone out.
	/// </summary>
	private string currentChar;
	/// <summary>
	/// StartMonologue reuses this when a monologue names no character, and clears it after spawning
	/// one so Update fades that object in.
	/// </summary>
	public string currentMonologueChar;
	
	/// <summary>
	/// Monologues keyed by id, read by StartMonologue with LogicManager's active monologue id.
	/// </summary>
	public Dictionary<string, fraseDialogo> currentActMonologues;
	
	/// <summary>
	/// Working copy whose text shrinks as parts are cut off, so the stored monologue keeps its full
	/// text.
	/// </summary>
	private fraseDialogo tempFraseMonologoTagliata;
	public TextMesh GuiText_text;
	public GameObject textShadow;
	
	public bool isDialogueActive = false;
	public bool isMonologueActive = false;
	/// <summary>
	/// Index of the next part to show, in either mode.
	/// </summary>
	public int iDialogue = 0;
	
	/// <summary>
	/// Time.time when the last part was shown or the mode started.
	/// </summary>
	private float timer;
	/// <summary>
	/// Seconds before a part may advance without a click; comes from the audio length, a per-part
	/// share of it, or the monologue text length.
	/// </summary>
	private float timer_delay = 0.0f;
	
	public Interface _interface;
	
	private string dubbingLang = "ENG";
	
	/// <summary>
	/// Maximum characters in one text row; Start replaces the default from rawLenghtArray.
	/// </summary>
	private int MAXRAWLENGHT = 70;
	
	/// <summary>
	/// Row widths indexed by HOEngine.currentAspectRatio cast to int, so that value must be 0 to 5.
	/// </summary>
	int[] rawLenghtArray = {67, 64, 62, 57, 47, 42};
	
	/// <summary>
	/// Shows one dialogue part and schedules its fade-out. The display time is timer_delay plus
	/// half a second, shared among all parts with the same id; Update has already advanced
	/// iDialogue, so iDialogue-1 is this part. For example, 6 s of audio split into 3 parts gives
	/// (6 + 0.5) / 3, about 2.17 s each. counter is at least 1 because the part matches itself. The
	/// result stays in timer_delay, which Update uses for the automatic advance.
	/// </summary>
	public void PrintText(string _text){
		
		// Stopping the previous part's tweens keeps a pending fade-out from hiding the new text.
		iTween.StopByName("textstart");
		iTween.StopByName("textend");
		
		int counter = 0;
		foreach(fraseDialogo x in currentDialogo){
			Debug.Log(x.id + "&" + iDialogue);
			if( x.id == currentDialogo[iDialogue-1].id){
				counter += 1;
			}
		}
		
		timer_delay += 0.5f;
		timer_delay = timer_delay / counter;
		
		Debug.Log(	"Lunghezza dialogo / " + counter + " = " + timer_delay );
		
		Hashtable textFadeIn = iTween.Hash("name","textstart","color", new Color(1f,1f,1f,1f), "time", 1, "delay", 0.1f);
		
		Hashtable textFadeOut = iTween.Hash("name","textend","color", new Color(1f,1f,1f,0f), "time", 1, "delay", timer_delay);
		
		Hashtable shadowFadeIn = iTween.Hash("name","textstartshadow","color", new Color(0f,0f,0f,0.5f), "time", 0.75f, "delay", 0f);
		
		Hashtable shadowFadeOut = iTween.Hash("name","textendshadow","color", new Color(0f,0f,0f,0f), "time", 1f, "delay", timer_delay + 0.1f);
		
		// Alpha starts at zero so the fade-in begins from invisible.
		GuiText_text.renderer.material.color = new Color(1f,1f,1f,0f);
		GuiText_text.text = TextUtils.ToUnicode(_text);
		GuiText_text.renderer.enabled = true;
		
		// The fade-in takes 1 s after a 0.1 s delay; the fade-out starts timer_delay seconds after
		// the call.
		iTween.ColorTo( GuiText_text.gameObject, textFadeIn);
		
		iTween.ColorTo( GuiText_text.gameObject, textFadeOut);
	}
	
	/// <summary>
	/// Shows one monologue part with only a fade-in; the text stays until the next part replaces it
	/// or StopMonologue fades it out.
	/// </summary>
	public void PrintMonologueText(string _text){
		
		iTween.StopByName("textstart");
		iTween.StopByName("textend");
		
		// 0.12 s per character, kept between 2.5 and 6 s: 10 characters give 2.5, 30 give 3.6 and
		// 70 give 6. Update uses this only as a guard of at most 0.5 s before a click is accepted.
		timer_delay = Mathf.Clamp( _text.Length * 0.12f, 2.5f, 6f);
		
		Hashtable textFadeIn = iTween.Hash("name","textstart","color", new Color(1f,1f,1f,1f), "time", 1, "delay", 0.1f);
		
		Hashtable shadowFadeIn = iTween.Hash("name","textstartshadow","color", new Color(0f,0f,0f,0.5f), "time", 0.75f, "delay", 0f);
		
		GuiText_text.renderer.material.color = new Color(1f,1f,1f,0f);
		GuiText_text.text = TextUtils.ToUnicode(_text);
		GuiText_text.renderer.enabled = true;
		
		iTween.ColorTo( GuiText_text.gameObject, textFadeIn);
	}
	
	#region Monologues
	
	public void LoadActMonologues(){
	}
	
	#endregion
	
	void Start () {
		// Picks the row width for the current aspect ratio before any text is split.
		MAXRAWLENGHT = rawLenghtArray[(int) HOEngine.currentAspectRatio];
		
		if(HOEngine.lang == "ITA") {
			dubbingLang = "ITA";
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(isDialogueActive){
			if(iDialogue < currentDialogo.Count){
				// While the speaker's name contains Suona, the timer is renewed every frame, so
				// that part advances only on a click.
				if(currentChar != null && currentChar.Contains("Suona")){
					timer = Time.time;
				}
				
				// Right after StartDialogue, timer_delay is 0, so the first part shows on the next
				// frame without a click.
				if(Input.GetMouseButtonDown(0) || timer + timer_delay < Time.time){
					
					// The first part fades its speaker in; when the speaker changes, the previous
					// one stops talking and, if spawned, fades out.
					if(currentChar == null){
						
						currentChar = currentDialogo[iDialogue].character;
						
						if( currentChars.ContainsKey(currentChar) )
							currentChars[currentChar].GetComponent<FadeObject>().FadeIn(0.5f);
						
						Debug.Log( currentChar + " is talking" );
						
					}else if(currentChar != currentDialogo[iDialogue].character){
						
						if( currentChars.ContainsKey(currentChar) ){
							
							Char tmpChar = currentChars[currentChar].GetComponent<Char>();
							if(tmpChar != null)
								tmpChar.StopTalk();
							
							currentChars[currentChar].GetComponent<FadeObject>().FadeOut(0.5f, true);
							
						}else{
							
							// A speaker with no spawned prefab is searched for in the scene by
							// name.
							Char tmpChar = null;
							GameObject tmpCharGo = GameObject.Find( currentChar );
							
							if(tmpCharGo != null)
								tmpChar = tmpCharGo.GetComponent<Char>();
							
							if(tmpChar != null)
								tmpChar.StopTalk();
							
						}
						
						currentChar = currentDialogo[iDialogue].character;
						
						if( currentChars.ContainsKey(currentChar) )
							currentChars[currentChar].GetComponent<FadeObject>().FadeIn(0.5f);
						
					}
					
					// The current speaker's Char, whether spawned or found by name, gets Talk(5).
					if(currentChars.ContainsKey(currentChar)){
						
						Char tmpChar = currentChars[currentChar].GetComponent<Char>();
						if(tmpChar != null)
							tmpChar.Talk(5);
						
					}else{
						
						Char tmpChar = null;
						GameObject tmpCharGo = GameObject.Find( currentChar );
						
						if(tmpCharGo != null)
							tmpChar = tmpCharGo.GetComponent<Char>();
						
						if(tmpChar != null)
							tmpChar.Talk(5);
						
					}
						
					// PlayDialogue's return becomes timer_delay, which PrintText then divides into
					// a per-part share.
					timer_delay = Ariel.PlayDialogue(currentDialogo[iDialogue].id);
					Debug.Log("Lunghezza dialogo: " + timer_delay);
					// The post-increment happens before PrintText runs, which is why PrintText
					// reads iDialogue-1.
					PrintText(currentDialogo[iDialogue++].frase);
					
					timer = Time.time;
				}
			} else {
				// StopDialogue clears isDialogueActive before its first wait, so this starts it
				// only once.
				StartCoroutine(StopDialogue());
			}
		}
		
		// START MONOLOGUE
		
		else if(isMonologueActive){
			if(iDialogue < currentSplittedMonologue.Count){
				// After a part is shown, input is ignored for at most 0.5 s, then a click is
				// needed. timer_delay is 0 only after StartMonologue, so the first part shows
				// without a click.
				if(timer + Mathf.Clamp(timer_delay, 0.0f, 0.5f) < Time.time){
					
					if(Input.GetMouseButtonDown(0) || timer_delay == 0){
						
						// Null after StartMonologue has spawned the speaker, so the first part
						// fades that object in.
						if(currentMonologueChar == null){
							
							currentMonologueChar = currentSplittedMonologue[iDialogue].character;
							
							if( currentChars.ContainsKey(currentMonologueChar) ){
								currentChars[currentMonologueChar].GetComponent<FadeObject>().FadeIn(0.5f);
								
							}
							
							Debug.Log( currentMonologueChar + " is talking" );
							
						}else if(currentMonologueChar != currentSplittedMonologue[iDialogue].character){
							
							if( currentChars.ContainsKey(currentMonologueChar) ){
								currentChars[currentMonologueChar].GetComponent<FadeObject>().FadeOut(0.5f, true);
							}
							
							currentMonologueChar = currentSplittedMonologue[iDialogue].character;
							
							if( currentChars.ContainsKey(currentMonologueChar) ) {
								currentChars[currentMonologueChar].GetComponent<FadeObject>().FadeIn(0.5f);
							}
							
						}
						
						PrintMonologueText(currentSplittedMonologue[iDialogue++].frase);
						
						timer = Time.time;
					}
				}

			} else if(Input.GetMouseButtonDown(0)) {
				// After the last part, one more click ends the monologue.
				StartCoroutine(StopMonologue());
			}
		}
	}

	/// <summary>
	/// Cuts up to two rows from the front of f's text into a new part that copies f's other fields,
	/// adds it to tempDialogo and returns the remaining words. Words fill the first row while the
	/// running length stays under MAXRAWLENGHT. The first word that does not fit starts a second
	/// row after a newline, which fills while the total stays under twice the width. The next
	/// misfit and everything after it are returned. Each word keeps a trailing space. With a width
	/// of 70, a 200-character text keeps about 140 characters here and returns about 60.
	/// </summary>
	private string RecursivelySplitDialogue( fraseDialogo f){
		
		string[] words = f.frase.Split( new [] {' '} );
		fraseDialogo newFraseDialogo1 = new fraseDialogo();
		newFraseDialogo1.audio = f.audio;
		newFraseDialogo1.character = f.character;
		newFraseDialogo1.frase = string.Empty;
		newFraseDialogo1.id = f.id;
		newFraseDialogo1.pos = f.pos;
		newFraseDialogo1.show = f.show;		
		fraseDialogo newFraseDialogo2 = new fraseDialogo();
		
		
		newFraseDialogo1.frase = string.Empty;
		newFraseDialogo2.frase = string.Empty;
		
		bool recursivelyCutted = false;
		bool firstSlotCutted = false;
		for(int i=0; i< words.Length; i++){
			if(!recursivelyCutted && newFraseDialogo1.frase.Length + words[i].Length < MAXRAWLENGHT){
				newFraseDialogo1.frase += words[i] + " ";	
			}else if(firstSlotCutted && !recursivelyCutted && newFraseDialogo1.frase.Length + words[i].Length < (MAXRAWLENGHT * 2)){
				newFraseDialogo1.frase += words[i] + " ";	
			}else if(recursivelyCutted){
				newFraseDialogo2.frase += words[i] + " ";
			}else if(newFraseDialogo1.frase.Contains("\n") || i == (words.Length - 1)){
				
				if(i == (words.Length - 1)){
					newFraseDialogo1.frase += "\n" + words[i] + " ";
				}else{
					newFraseDialogo2.frase += words[i] + " ";	
				}
				
				recursivelyCutted = true;
			}else{	
				// First overflow: the word opens the second row.
				firstSlotCutted = true;
				newFraseDialogo1.frase += "\n" + words[i] + " ";
			}
		}
		
		tempDialogo.Add(newFraseDialogo1);
		
		return newFraseDialogo2.frase;
	}
	
	// Monologue version of RecursivelySplitDialogue
	private string RecursivelySplitMonologue( fraseDialogo f){
		
		string[] words = f.frase.Split( new [] {' '} );
		fraseDialogo newFraseDialogo1 = new fraseDialogo();
		newFraseDialogo1.audio = f.audio;
		newFraseDialogo1.character = f.character;
		newFraseDialogo1.frase = string.Empty;
		newFraseDialogo1.id = f.id;
		newFraseDialogo1.pos = f.pos;
		newFraseDialogo1.show = f.show;		
		fraseDialogo newFraseDialogo2 = new fraseDialogo();
		
		
		newFraseDialogo1.frase = string.Empty;
		newFraseDialogo2.frase = string.Empty;
		
		bool recursivelyCutted = false;
		bool firstSlotCutted = false;
		for(int i=0; i< words.Length; i++){
			if(!recursivelyCutted && newFraseDialogo1.frase.Length + words[i].Length < MAXRAWLENGHT){
				newFraseDialogo1.frase += words[i] + " ";	
			}else if(firstSlotCutted && !recursivelyCutted && newFraseDialogo1.frase.Length + words[i].Length < (MAXRAWLENGHT * 2)){
				newFraseDialogo1.frase += words[i] + " ";	
			}else if(recursivelyCutted){
				newFraseDialogo2.frase += words[i] + " ";
			}else if(newFraseDialogo1.frase.Contains("\n") || i == (words.Length - 1)){
				
				if(i == (words.Length - 1)){
					newFraseDialogo1.frase += "\n" + words[i] + " ";
				}else{
					newFraseDialogo2.frase += words[i] + " ";
				}
				
				recursivelyCutted = true;
			}else{	
				firstSlotCutted = true;
				newFraseDialogo1.frase += "\n" + words[i] + " ";
			}
		}
		
		tempMonologo.Add(newFraseDialogo1);
		
		return newFraseDialogo2.frase;
	}
	
	/// <summary>
	/// Splits every line into parts, spawns each shown character once and starts dialogue mode with
	/// the GUI hidden. The splitting loop rewrites the text of the original line objects, which are
	/// then replaced by tempDialogo.
	/// </summary>
	public void StartDialogue(){
		
		Cursor.SetCursorType(Cursor.CursorType.DEFAULT);
		
		tempDialogo = new List<fraseDialogo>();
		
		foreach(fraseDialogo f in this.currentDialogo)
		{
			// Lines over two rows are cut repeatedly; the remainder, however short, is cut once
			// more, so it becomes the last part.
			f.frase = f.frase.Trim();
			while(f.frase.Length > (MAXRAWLENGHT * 2))
			{
				f.frase = RecursivelySplitDialogue(f);
			}
			
			if( f.frase.Length > 0 )
			{
				f.frase = this.RecursivelySplitDialogue(f);
			}
		}
		
		currentDialogo = tempDialogo;
		
		currentChars = new Dictionary<string, GameObject>();
		// Cleared so Update treats the first part as having no previous speaker.
		currentChar = null;
		Vector3 pos = Vector3.zero;
		
		// Zero lets Update show the first part on the next frame.
		timer_delay = 0.0f;
		foreach(fraseDialogo f in currentDialogo){
			// Each name is spawned once and only for parts with show set; the first such part
			// decides its position.
			if(!currentChars.ContainsKey(f.character) && f.show){
				GameObject go = Resources.Load("Prefabs/Characters/char_" + f.character) as GameObject;
				
				// Positions are GUI-camera viewport points at depth 5. A pos not listed here keeps
				// the previous character's position, or the world origin for the first character.
				if(f.pos == "left"){
					pos = GameObject.Find("_GUI_camera").camera.ViewportToWorldPoint(new Vector3(0.125f, 0.4f, 5));
				} else if(f.pos == "right"){
					pos = GameObject.Find("_GUI_camera").camera.ViewportToWorldPoint(new Vector3(0.875f, 0.35f, 5));
				} else if(f.pos == "midright"){
					pos = GameObject.Find("_GUI_camera").camera.ViewportToWorldPoint(new Vector3(0.575f, 0.35f, 5));
				} else if(f.pos == "midrighthigh"){
					pos = GameObject.Find("_GUI_camera").camera.ViewportToWorldPoint(new Vector3(0.575f, 0.45f, 5));
				} else if(f.pos == "mid"){
					pos = GameObject.Find("_GUI_camera").camera.ViewportToWorldPoint(new Vector3(0.4f, 0.45f, 5));
				} else if(f.pos == "midleft"){
					pos = GameObject.Find("_GUI_camera").camera.ViewportToWorldPoint(new Vector3(0.275f, 0.35f, 5));
				}
				
				currentChars[f.character] = Instantiate(go, pos, Quaternion.identity) as GameObject;
			}
		}
		
		_interface.ShowGui(false);
		
		iDialogue = 0;
		isDialogueActive = true;

		timer = Time.time;
	}
	
	/// <summary>
	/// Prepares the active monologue: trims it, fills in or records its speaker, splits a copy into
	/// parts, spawns the speaker if shown and starts monologue mode. The monologue audio is played
	/// once for all parts.
	/// </summary>
	public void StartMonologue(){
		
		Cursor.SetCursorType(Cursor.CursorType.DEFAULT);
		
		currentChars = new Dictionary<string, GameObject>();
		Vector3 pos = Vector3.zero;
		
		timer_delay = 0.0f;
		
		// The dictionary indexer throws KeyNotFoundException if the active id is not in
		// currentActMonologues.
		currentMonologue          = currentActMonologues[ LogicManager.currentActiveMonologue.id ];
		tempMonologo 			  = new List<fraseDialogo>();
		
		currentMonologue.frase = currentMonologue.frase.Trim();
		
		// An empty speaker means the monologue continues with the previous speaker.
		if(currentMonologue.character != null && currentMonologue.character != string.Empty){
			currentMonologueChar = currentMonologue.character;
		} else {
			currentMonologue.character = currentMonologueChar;
		}
		
		tempFraseMonologoTagliata = new fraseDialogo();
		
		tempFraseMonologoTagliata.frase = string.Copy(currentMonologue.frase);
		tempFraseMonologoTagliata.character = currentMonologue.character;
		tempFraseMonologoTagliata.id = currentMonologue.id;
		tempFraseMonologoTagliata.pos = currentMonologue.pos;
		tempFraseMonologoTagliata.show = currentMonologue.show;
		
		// Unlike dialogue, this loop runs while the text exceeds one row, so the final leftover is
		// at most one row long; it is then added as the last part.
		while(tempFraseMonologoTagliata.frase.Length > MAXRAWLENGHT)
			tempFraseMonologoTagliata.frase = RecursivelySplitMonologue(tempFraseMonologoTagliata);
		
		if( tempFraseMonologoTagliata.frase.Length > 0 )
			tempMonologo.Add(tempFraseMonologoTagliata);
		
		currentSplittedMonologue = tempMonologo;
		// currentChars was just emptied, so this spawns the speaker whenever show is set.
		if(!currentChars.ContainsKey(currentMonologueChar) && currentMonologue.show) {
			
			GameObject go = Resources.Load("Prefabs/Characters/char_" + currentMonologue.character) as GameObject;
			
			if(currentMonologue.pos == "left"){
				pos = GameObject.Find("_GUI_camera").camera.ViewportToWorldPoint(new Vector3(0.125f, 0.4f, 5));
			} else if(currentMonologue.pos == "right"){
				pos = GameObject.Find("_GUI_camera").camera.ViewportToWorldPoint(new Vector3(0.875f, 0.35f, 5));
			} else if(currentMonologue.pos == "midright"){
				pos = GameObject.Find("_GUI_camera").camera.ViewportToWorldPoint(new Vector3(0.575f, 0.35f, 5));
			} else if(currentMonologue.pos == "midrighthigh"){
				pos = GameObject.Find("_GUI_camera").camera.ViewportToWorldPoint(new Vector3(0.575f, 0.45f, 5));
			} else if(currentMonologue.pos == "mid"){
				pos = GameObject.Find("_GUI_camera").camera.ViewportToWorldPoint(new Vector3(0.4f, 0.45f, 5));
			} else if(currentMonologue.pos == "midleft"){
				pos = GameObject.Find("_GUI_camera").camera.ViewportToWorldPoint(new Vector3(0.275f, 0.35f, 5));
			}
	
			currentChars[currentMonologueChar] = Instantiate(go, pos, Quaternion.identity) as GameObject;
			currentMonologueChar = null;
		}
		
		_interface.ShowGui(false);
		
		iDialogue = 0;
		isMonologueActive = true;

		timer = Time.time;
		
		Ariel.PlayMonologue(currentSplittedMonologue[iDialogue].id);
	}
	
	/// <summary>
	/// Unity calls this after a new scene loads; it hides any text and ends a running dialogue.
	/// Setting timer_delay to 0 first makes StopDialogue's wait zero.
	/// </summary>
	public void OnLevelWasLoaded() {
		
		iTween.StopByName("textstart");
		iTween.StopByName("textend");
		GuiText_text.renderer.material.color = new Color(1f,1f,1f,0f);
		GuiText_text.text = string.Empty;
		
		timer_delay = 0;
		
		if(isDialogueActive){
			StartCoroutine(StopDialogue());
		}
		
		isDialogueActive = false;
		currentChars = new Dictionary<string, GameObject>();
	}
	
	/// <summary>
	/// Waits out the last part's time, fades the last speaker, gives every spawned character a
	/// TimedObjectDestructor, restores the GUI, tells LogicManager the dialogue ended and
	/// re-enables raycasts.
	/// </summary>
	IEnumerator StopDialogue(){
		isDialogueActive = false;
		Debug.Log("Stop dialogue in " + timer_delay);
		yield return new WaitForSeconds(timer_delay);
		
		if( currentChar != null && currentChars.ContainsKey(currentChar) && currentChars[currentChar] != null)
			currentChars[currentChar].GetComponent<FadeObject>().FadeOut(1f, true);
		
		foreach( GameObject go in currentChars.Values) {
			go.AddComponent<TimedObjectDestructor>();
		}
		
		_interface.ShowGui(true);
		
		GameObject.Find("LogicManager").GetComponent<LogicManager>().EndDialogue();
		
		InputManager.raycastEnabled = true;
	}
	
	/// <summary>
	/// Waits half a second, fades out the text and the speaker, gives each remaining character a
	/// TimedObjectDestructor, restores the GUI and notifies LogicManager. Raycasts come back only
	/// 0.25 s later.
	/// </summary>
	IEnumerator StopMonologue(){
		isMonologueActive = false;
		Debug.Log("Stop monologue in " + 0.5f);
		yield return new WaitForSeconds(0.5f);
		
		Hashtable textFadeOut = iTween.Hash("name","textend","color", new Color(1f,1f,1f,0f), "time", 1, "delay", 0);
		iTween.ColorTo( GuiText_text.gameObject, textFadeOut);
		
		if( currentChars.ContainsKey(currentMonologueChar) && currentChars[currentMonologueChar] != null){
			currentChars[currentMonologueChar].GetComponent<FadeObject>().FadeOut(1f, true);
		}
		
		Debug.Log(string.Empty + currentChars.Count);
		foreach( GameObject go in currentChars.Values) {
			if(go != null)
				go.AddComponent<TimedObjectDestructor>();
		}
		
		_interface.ShowGui(true);
		
		GameObject.Find("LogicManager").GetComponent<LogicManager>().EndMonologue();
		
		yield return new  WaitForSeconds(0.25f);
		
		InputManager.raycastEnabled = true;
	}
}
