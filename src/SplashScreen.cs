using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour {

	// Use this for initialization
	
	private float _timer;
	
	void  Start (){
		_timer = Time.time;
		
		
		StartCoroutine(DelayedShoot()); 
		
	}
	
	/// <summary>
	/// Runs 9 seconds: first card fades in at 0 s, matPelvetec appears at 5 s, next scene loads at 9
	/// s.
	/// </summary>
	IEnumerator DelayedShoot()
	{
		FadeSceneIn (2);
		yield return new WaitForSeconds(4.0f);
		FadeSceneOut (2);
		yield return new WaitForSeconds(1.0f);
		// Shown in the same frame the next fade-in resets the overlay to full black.
		matPelvetec.renderer.enabled = true;
		FadeSceneIn (2);
		yield return new WaitForSeconds(3.0f);
		FadeSceneOut (2);
		yield return new WaitForSeconds(1.0f);
		
		// Needs a following scene in the build settings.
		Application.LoadLevel(Application.loadedLevel+1);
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
			// The flag drops only after alpha passes the goal, so this frame still draws.
			if(alphaFadeValue < alphaFadeGoalValue)
				isFadingIn = false;
				
			// Step is deltaTime/fadeSeconds; a 2-second fade at 60 fps lowers alpha about 0.008
			// per frame.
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
