/*
 * Shows a splash image loaded at runtime. Load fetches filePath through WWW and puts the texture
 * on this object's material. It shows the renderer, clears the black overlay over 2 s, holds,
 * fades back to black and then loads the next level by build index. OnGUI draws the overlay from
 * the fade state that FadeSceneIn and FadeSceneOut set.
 */
using UnityEngine;
using System.Collections;

public class StreamingSplashScreen : MonoBehaviour {

	// Use this for initialization
	
	private float _timer;
	
	IEnumerator Load() {
		WWW www = new WWW(filePath);
		yield return www;
		loadedTexture = www.texture;
		
		
		 // If no texture is loaded, the next level loads at once, with no fade.
		 if (loadedTexture == null) { Application.LoadLevel(Application.loadedLevel+1);
			yield break;
			}   //se manca immagine background nera non facciamo breack e vai entra in gioco
		
		
		gameObject.renderer.material.mainTexture = loadedTexture;
		
		FadeSceneIn (2);
		gameObject.renderer.enabled = true;
		
		// The fade-out starts 4 s after the fade-in. The level loads 1 s later, when alpha has
		// only climbed to about 0.5 of the 2 s fade.
		yield return new WaitForSeconds(4.0f);
		FadeSceneOut (2);
		yield return new WaitForSeconds(1.0f);
		
		Application.LoadLevel(Application.loadedLevel+1);
	}
	
	public string filePath;
	public Texture2D loadedTexture;
	
	
	
	void Start (){
		StartCoroutine(Load());
		
	}
	
	private float alphaFadeGoalValue;
	private float alphaFadeValue = 1f;//Per cambiar il valore di opacità, più basso = meno trasparente
	private float fadeSeconds = 20f;
	private bool isFadingIn,isFadingOut;
	
	public Texture2D blackTexture;//nero sfondo tutto blocco sotto
	public GameObject matPelvetec;
	
	public void FadeSceneIn(float time, float startFadingValue = 1, float goalFadingValue = .0f){
		fadeSeconds = time;
		alphaFadeValue = startFadingValue;
		alphaFadeGoalValue = goalFadingValue;
		isFadingIn = true;
		isFadingOut = false;
		
	}
	
	public void FadeSceneOut(float time, float startFadingValue = 0, float goalFadingValue = 1f){
		fadeSeconds = time;
		alphaFadeValue = startFadingValue;
		alphaFadeGoalValue = goalFadingValue;
		isFadingIn = false;
		isFadingOut = true;
	}
	
	void OnGUI() {
		
		if(isFadingIn){
			if(alphaFadeValue < alphaFadeGoalValue)
				isFadingIn = false;
				
			alphaFadeValue -= Mathf.Clamp01(Time.deltaTime / fadeSeconds);
			GUI.color = new Color (0.0f, 0.0f, 0.0f, alphaFadeValue);
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),blackTexture);
		}
	else if(isFadingOut){
			alphaFadeValue += Mathf.Clamp01(Time.deltaTime / fadeSeconds);
			GUI.color = new Color (0.0f, 0.0f, 0.0f, alphaFadeValue);
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),blackTexture);
		}
	
	}
	
	
}
