/*
 * Runs a cutscene overlay: a full-screen black fade drawn in OnGUI, a caption TextMesh faded in
 * and out with iTween, and a skip button that slides down on one click and up on the next. Start
 * builds the button under CsGuiCamera along with the two slide tweens. A click on the button
 * itself leaves the cutscene.
 */
using UnityEngine;
using System.Collections;

public static class TextUtils {    
	/// <summary>
	/// Encodes the text to UTF-8, converts those bytes to UTF-16, decodes them again and returns
	/// the resulting string.
	/// </summary>
	public static string ToUnicode(string string2Encode) {
		//Get the UTF-8 bytes
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(string2Encode);
		
		// Convert the encoded string to Unicode bytes (which also converts it to a Unicode string)
		byte[] unicode = System.Text.Encoding.Convert(System.Text.Encoding.UTF8, System.Text.Encoding.Unicode, bytes);        
		
		// Turn the byte array back into a string
		return System.Text.Encoding.Unicode.GetString(unicode);
	}
}

public class Gui : MonoBehaviour {
	// ---------------------------------------- GUI PUBLIC VARIABLES
    public Texture2D blackTexture; // linkata staticamente, perche quando un oggetto "checkpoint" muore e' odioso
    public TextMesh GuiText_text;
    public GameObject textShadow;
	
	
	// ---------------------------------------- FADE VARIABLES
    private float alphaFadeGoalValue;
    private float alphaFadeValue = 1;
    private float fadeSeconds = 20;
	
	private bool isFadingIn;
	private bool isFadingOut;
	
	// ---------------------------------------- SKIP BUTTON
	private GameObject csCamera;
	private Hashtable hasyPosDown;
	private Hashtable hasyPosUp;
	
	private GameObject skipButton;
	private bool skipButtonDown;
    private bool skipEnabled = true;

    void Start() {
        skipButton = Resources.Load("Prefabs/Cutscenes/Skip") as GameObject;
        skipButton = Instantiate(skipButton) as GameObject;
        csCamera = GameObject.Find("CsGuiCamera");
        skipButton.transform.parent = csCamera.transform;
        // The button starts at the raised y of 1.25, where hasyPosUp returns it; y 0.88 is the
        // lowered spot.
        skipButton.transform.localPosition = new Vector3(0f, 1.25f, 1f);

		hasyPosDown = iTween.Hash("position", new Vector3(0f, 0.88f, 1f), "islocal", true, "time", 0.75f, "easetype", iTween.EaseType.easeOutQuart);
        hasyPosUp = iTween.Hash("position",  new Vector3(0f, 1.25f, 1f), "islocal", true, "time", 0.75f, "easetype", iTween.EaseType.easeInSine);
    }
	
	
	
	
	
	
	// -----------------------------------------------------------------------------------
	// 											FUNZIONI GUI
	// -----------------------------------------------------------------------------------
    public void FadeSceneIn(float time, float startFadingValue = 1, float goalFadingValue = 0) {
		fadeSeconds = time;
		
		alphaFadeValue = startFadingValue;
        alphaFadeGoalValue = goalFadingValue;

		isFadingIn = true;
		isFadingOut = false;
    }

    public void FadeSceneOut(float time, float startFadingValue= 0,  float goalFadingValue = 1) {
		fadeSeconds = time;
		
		alphaFadeValue = startFadingValue;
        alphaFadeGoalValue = goalFadingValue;

		isFadingIn = false;
		isFadingOut = true;
    }
	
	
	
	public void PrintText(string _text) {
				
		// Stopping the named tweens first lets a new caption restart its timing instead of being
		// hidden by an older fade-out.
		iTween.StopByName("textstart");
		iTween.StopByName("textend");
		
		// The caption stays up 0.12 s per character, within 2.5 to 6 s. So 30 characters give 3.6
		// s, 10 give 2.5 s and 60 give 6 s.
		float withDelay =  Mathf.Clamp(_text.Length * 0.12f, 2.5f, 6.0f);
		
		Hashtable started = iTween.Hash("name", "textstart", "color", new Color(1, 1, 1, 1.0f), "time", 1, "delay", 0.1f);
		Hashtable ended = iTween.Hash("name", "textend", "color", new Color(1, 1, 1, 0), "time", 1, "delay", withDelay);
		
		Hashtable startedS = iTween.Hash("name", "textstartshadow", "color", new Color(0, 0, 0, 0.5f), "time", 0.75f, "delay", 0f);
		Hashtable endedS = iTween.Hash("name", "textendshadow", "color", new Color(0, 0, 0, 0.0f), "time", 1.0f, "delay", withDelay + 0.1f);
		
		
		GuiText_text.renderer.material.color = new Color(1, 1, 1, 0);
		string _tmpstring = TextUtils.ToUnicode(_text);
		GuiText_text.text = _tmpstring;
		GuiText_text.renderer.enabled = true;
		
		// Both tweens start together: one fades to opaque white over 1 s after 0.1 s, the other
		// back to transparent over 1 s after withDelay.
		iTween.ColorTo (GuiText_text.gameObject, started);
		iTween.ColorTo (GuiText_text.gameObject, ended);
	}
	
	

	
	// -----------------------------------------------------------------------------------
	// 											DRAW GUI
	// -----------------------------------------------------------------------------------
    void OnGUI(){

        if(this.isFadingIn) {

            // The flag clears once alpha drops below the goal, but this event still steps and
            // draws. Fading out keeps rising for as long as its flag stays set.
            if(alphaFadeValue < alphaFadeGoalValue)
                this.isFadingIn = false;

			// Each GUI event steps alpha by deltaTime / fadeSeconds. With 2 s and a 0.016 s frame,
			// that is 0.008 per event.
			alphaFadeValue -= Mathf.Clamp01(Time.deltaTime/fadeSeconds);
			GUI.color = new Color(0, 0, 0, alphaFadeValue);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.blackTexture);
			
		} else if(this.isFadingOut) {
			
			alphaFadeValue += Mathf.Clamp01(Time.deltaTime/fadeSeconds);
			GUI.color = new Color(0, 0, 0, alphaFadeValue);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.blackTexture);
			
		}
		
    }
	
	public void EnableSkipButton(bool enable) {
		
		skipEnabled = enable;
		if(!enable && skipButtonDown) {
			iTween.MoveTo(skipButton, hasyPosUp);
        }
	}
	
	//----------------------------------------------------------------------------------
	//  UPDATE
	// ----------------------------------------------------------------------------------
    void Update() {
		if(Input.GetMouseButtonDown(0)){
			Ray ray = csCamera.camera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			// Collects hits up to 20 units from the cutscene camera; a hit on the skip button
			// takes precedence over the toggle below.
			RaycastHit[] hits = Physics.RaycastAll(ray, 20);
			foreach(RaycastHit hit in hits){
				if(hit.collider.gameObject == this.skipButton){
					iTween.Stop();
                    if (!HOEngine.isVideoExtra) {
                        // Skipping stops all tweens and moves to the next logic scene and the next
                        // build index. Extra videos go to the MENU scene instead.
                        LogicManager.LoadNextLogicScene();
                        Application.LoadLevel(Application.loadedLevel + 1);
                    }
                    else
                        Application.LoadLevel("MENU");
                    return;
				}
			}
			// Any other click toggles the button. Hiding it also turns off the renderer of the
			// object named Cursor.
			if (skipEnabled) {
				if(!skipButtonDown){
					this.skipButtonDown = !this.skipButtonDown;					
					iTween.MoveTo(this.skipButton, this.hasyPosDown);
				}else{
					this.skipButtonDown = !this.skipButtonDown;					
					iTween.MoveTo(this.skipButton, this.hasyPosUp);
                    GameObject.Find("Cursor").renderer.enabled = false;
				}
			}
		}
    }
}
