/*
 * Fades the screen to black and back once Execute has been called. Update starts DelayedShoot2 on
 * the first frame after Execute; it asks FadeSceneOut to raise an overlay alpha from 0 to 1 over 3
 * seconds, waits 4, then asks FadeSceneIn to lower it from 1 to 0 over 3 seconds, waits 2 and
 * calls EndAction. OnGUI reads the shared fade fields on each GUI event and draws blackTexture
 * across the whole screen with that alpha. DelayedShoot and SetScreenShader hold a separate
 * sequence that zooms the camera onto a screen and steps the video sprite through numbered frames.
 */
using UnityEngine;
using System.Collections;

public class AMCEN06_AC01 : Action
{
	private bool isStarted = false;
	
	public tk2dSprite video;
	
	public Cameraman _cameraman;
	
	private float _timer = 0f;
	
	private bool isExploded = false;
	private bool isShooted = false;
	private bool isEstintore = false;
	private bool stop = false;
	
	private BloomAndLensFlares bloomy;
	
	public Transform _screen;
	public Material picMaterial;
	
	float alphaFadeValue = 1;
	float alphaFadeGoalValue;
	float fadeSeconds = 20;
	
	public Texture2D blackTexture;
	
	bool isFadingIn = false;
	bool isFadingOut = false;
	
	public float _timerExplosion = 2f;
	public float _timerShots = 4f;
	public float _timerEstintore = 6f;
	
	public override void Execute()
	{
		base.Execute();
		isStarted = true;
		_timer = Time.time;
	}
	
    void Start()
    {
        _timer = Time.time;
		// Replaces any inspector value with the tk2dSprite on the object named Video, which must
		// exist and be active when Start runs.
		video = GameObject.Find("Video").GetComponent<tk2dSprite>();
    }

    void Update()
    {
        if (!isStarted)
        {
            return;
        }

        if (!isEstintore)
        {
            isEstintore = true;
            StartCoroutine(DelayedShoot2());
        }
    }

	/// <summary>
	/// Assigns picMaterial and passes the first UV of the screen sprite as its offset with scale 1;
	/// the offsets come from the sprite's current UVs, so this is called again after every
	/// SetSprite.
	/// </summary>
	public void SetScreenShader()
	{
		_screen.renderer.material = picMaterial;
		_screen.renderer.material.SetFloat("_OffsetX", _screen.GetComponent<tk2dSprite>().GetUvs()[0].x);
		_screen.renderer.material.SetFloat("_OffsetY", _screen.GetComponent<tk2dSprite>().GetUvs()[0].y);
		_screen.renderer.material.SetFloat("_OffsetScale", 0.0f);
		_screen.renderer.material.SetFloat("_Scale", 1f);
	}
	
    IEnumerator DelayedShoot()
    {
		
		//moves the camera closer to the pc screen
		_cameraman.ChangeOrthoSize(0.5f, 0.02f, 0.01f);
		_cameraman.MoveCamera(new Vector3(0.0f, 1.56f, -10), 0.02f, 0.01f);

		yield return new WaitForSeconds(2.5f);
		
		video.renderer.enabled = true;
		
		yield return new WaitForSeconds(1.0f);
		
		video.SetSprite("Bedroom_Camera_02");
		SetScreenShader();
		
		yield return new WaitForSeconds(1.0f);
		
		video.SetSprite("Bedroom_Camera_02");
		SetScreenShader();
		
		yield return new WaitForSeconds(1.0f);
		
		video.SetSprite("Bedroom_Camera_03");
		SetScreenShader();
		
		yield return new WaitForSeconds(1.0f);
		
		video.SetSprite("Bedroom_Camera_04");
		SetScreenShader();
		
		yield return new WaitForSeconds(1.0f);
		
		video.SetSprite("Bedroom_Camera_05");
		SetScreenShader();
		
		yield return new WaitForSeconds(1.0f);
		
		video.SetSprite("Bedroom_Camera_06");
		SetScreenShader();
		
		yield return new WaitForSeconds(1.0f);
		
		video.SetSprite("Bedroom_Camera_07");
		SetScreenShader();
		
		yield return new WaitForSeconds(1.0f);
		
		video.SetSprite("Bedroom_Camera_08");
		SetScreenShader();
		
		yield return new WaitForSeconds(1.0f);
		
		video.SetSprite("Bedroom_Camera_09");
		SetScreenShader();
		
		yield return new WaitForSeconds(1.0f);
		
		video.SetSprite("Bedroom_Camera_10");
		SetScreenShader();
		
		yield return new WaitForSeconds(1.0f);
		
		video.SetSprite("Bedroom_Camera_01");
		SetScreenShader();
		
		yield return new WaitForSeconds(1.0f);
		
		//moves the camera farther from the pc screen
		_cameraman.ChangeOrthoSize(1f, 0.01f, 0.0f);
		_cameraman.MoveCamera(new Vector3(0.0f, 1f, -10), 0.01f, 0.01f);
		
		yield return new WaitForSeconds(1.0f);
        EndAction();
    }
	
	IEnumerator DelayedShoot2()
	{

		// The overlay goes from 0 to 1 in 3 seconds, so within the 4-second wait it stays fully
		// black for roughly the last second before fading back.
		FadeSceneOut(3f, 0f, 1f);
		yield return new WaitForSeconds(4.0f);
		FadeSceneIn(3f, 1f, 0f);
		
		yield return new WaitForSeconds(2.0f);
		EndAction();
	}
	
    public void OnDisable()
    {

    }
	
	
	/// <summary>
	/// Defaults fade from 1 to 0; both fade methods reset alphaFadeValue, so a fade started mid-way
	/// jumps straight to its start value.
	/// </summary>
	public void FadeSceneIn (float time, float startFadingValue = 1, float goalFadingValue = 0) {

		fadeSeconds = time;
		alphaFadeValue = startFadingValue;
		alphaFadeGoalValue = goalFadingValue;
		isFadingIn = true;
		isFadingOut = false;
	}

	public void FadeSceneOut (float time, float startFadingValue = 0, float goalFadingValue = 1) {

		fadeSeconds = time;
		alphaFadeValue = startFadingValue;
		alphaFadeGoalValue = goalFadingValue;
		isFadingIn = false;
		isFadingOut = true;
	}

	void OnGUI() 
	{
		if (isFadingIn) 
		{
			// The fade-in stops once alpha has dropped below the goal, but the overlay is still
			// drawn once more on that event.
			if (alphaFadeValue < alphaFadeGoalValue)
			{
				isFadingIn = false;	
			}
			
			// Each step is deltaTime / fadeSeconds clamped to at most 1: with a time of 3 at 60
			// fps that is about 0.0056 per frame, reaching 0 after about 3 seconds; OnGUI can run
			// more than once per frame, and each call subtracts again.
			alphaFadeValue -= Mathf.Clamp01(Time.deltaTime / fadeSeconds);
			
            GUI.color = new Color(0,0,0,alphaFadeValue);
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);			
		}
		
		else if (isFadingOut)  
		{
			// The fade-out has no stop condition: alpha keeps rising past the goal and the overlay
			// stays drawn until FadeSceneIn switches to fading in.
			alphaFadeValue += Mathf.Clamp01(Time.deltaTime / fadeSeconds);

            GUI.color = new Color(0,0,0,alphaFadeValue);
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);			
			
		}
	}
}
