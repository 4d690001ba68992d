/*
 * Runs an Android expansion-file (OBB) check before the game starts. OnGUI checks the device and
 * the expansion path, then either starts loading at once when the main OBB is found or waits for a
 * tap that calls GooglePlayDownloader.FetchOBB. The loadLevel coroutine polls for the main OBB and
 * then loads the next scene, in one branch caching the file through WWW first. The shared state
 * field picks which entry of renderStates Update shows, and unzipProgress sets the bar's width.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Demonstrates how to use Google Play Downloader library
public class DownloadObbExample : MonoBehaviour {
	private string nextScene = "PrefetchScene";


	/// <summary>
	/// Public and true by default, so loadLevel skips the WWW caching branch unless this is cleared
	/// beforehand.
	/// </summary>
	public bool downloadStarted = true;
	private string expPath;
	private string logtxt;
	private bool alreadyLogged;


	/// <summary>
	/// Update uses each value's ordinal as an index into renderStates: CONNECTING 0, DOWNLOAD 1,
	/// ERROR 2, UNZIP 3.
	/// </summary>
	public enum DOBBStates {CONNECTING, DOWNLOAD, ERROR, UNZIP}
	public DOBBStates state;
	public Renderer[] renderStates;
	public GameObject unzipBar;
	public Renderer unzipBarRenderer;
	public float unzipProgress;
	public GUISkin mySkin;


	void log(string t) {
		logtxt += t + "\n";
		Debug.Log("MYLOGV2 "  + t);	
	}


	public void Update() {
		// At most one renderer is left on, the one whose index equals the state's ordinal. If
		// renderStates is shorter than that ordinal, all of them are off.
		for (int i = 0; i < renderStates.Length; ++i) {
			Renderer renderState = renderStates[i];
			if (i == (int) state) {
				if (!renderState.enabled) 
					renderState.enabled = true;
			}
			else {
				if (renderState.enabled)
					renderState.enabled = false;
			}
		}
		switch (state) {
		case DOBBStates.UNZIP:
			if (!unzipBarRenderer.enabled)
				unzipBarRenderer.enabled = true;
			unzipBar.renderer.transform.localScale = new Vector3(unzipProgress, 1, 1);
            break;		
		}
	}

	/// <summary>
	/// Runs every GUI event, so the path lookups repeat each frame; the one-time block is guarded
	/// by alreadyLogged, and the download, once started, by the UNZIP state.
	/// </summary>
	void OnGUI() {
		GUI.skin = mySkin;
		if (!GooglePlayDownloader.RunningOnAndroid()) {
			state = DOBBStates.ERROR;
			return;
		}
		expPath = GooglePlayDownloader.GetExpansionFilePath();
		if (expPath == null) {
			state = DOBBStates.ERROR;
			return;
		}
		// Safeguard against repeated logging.
		var mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
		var patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);
		if (!alreadyLogged) {
			alreadyLogged = true;
			log("expPath = " + expPath);
			log("Main = " + mainPath);
			if (mainPath != null)
				log("Main = " + mainPath.Substring(expPath.Length));
			// The main file is already present, so loading starts at once. Update is called
			// directly so the UNZIP visuals show in this same frame.
			if (mainPath != null) {
				state = DOBBStates.UNZIP;
				Update();
				this.StartCoroutine(loadLevel());
			}
		}
		if (mainPath == null && state != DOBBStates.UNZIP) {
			state = DOBBStates.DOWNLOAD;
			// Main file is not present; we need to download it.
			if (Input.GetMouseButtonUp(0)) {
				Debug.Log("***************************** START DOWNLOAD ***");
				GooglePlayDownloader.FetchOBB();
				// Setting UNZIP here makes later GUI events skip this block, so one tap starts one
				// coroutine.
				state = DOBBStates.UNZIP;
				Update();
				this.StartCoroutine(loadLevel());
			}
		}
	}



	protected IEnumerator loadLevel(){
		log("LOAD LEVEL:" + nextScene + "  ");
		state = DOBBStates.UNZIP;
		Update();
		
		string mainPath = null;

		do {
			
			// Polls every half second, with no limit, until the main OBB path appears.
			yield return new WaitForSeconds(0.5f);
			mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			log("waiting mainPath " + mainPath);

		} while (mainPath == null); 
		
		
		if (!downloadStarted) {
			downloadStarted = true;
			string uri = "file://" + mainPath;
			log ("downloading " + uri);
			WWW www = WWW.LoadFromCacheOrDownload(uri, 2);

			while (!www.isDone) {				
				unzipProgress = www.progress;
				log(" CACHE PROGRESS " + www.progress);
				yield return null;
			}
			
			Debug.Log("11111111111111111111111111");
			yield return www;			
			Debug.Log("222222222222222222222222222");

			// On an error the coroutine only logs, so no scene is loaded.
			if (www.error != null) {
				log("www error " + www.error);
			}
			else {
				LoadNextScene();
			}
		}
		else {
			LoadNextScene();
		}
	}
	
	
	public void LoadNextScene()
	{
		Debug.Log("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
		Application.LoadLevel("_StreamingSplash");
	}
}
