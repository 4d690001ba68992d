/*
 * A pause menu overlay that suspends game input while open and routes clicks to its own buttons.
 * Start turns off game raycasting and the GUI and remembers the cursor's visibility. When the HO
 * layer is active, it also parks the mask camera under the current ambiente. It then points
 * raycasts at the IGMENU layer and camera, and starts a blur tween when the current ambiente is
 * the active logic element. FixedUpdate refreshes the shared hits array, which Update tests
 * against each button on mouse release. Continue fades the blur out and destroys the menu, whose
 * OnDestroy restores input, GUI, cursor and mask camera; Menu saves and loads the MENU scene.
 */
using UnityEngine;
using System.Collections;

public class InGameMenu : MonoBehaviour {

	public GameObject bContinue;
	public GameObject bMenu;
	public GameObject bOptions;
	public GameObject bOk;
	public GameObject helpText;

	/// <summary>
	/// These are static so RaycastUpdate and RaycastHit can be called without an instance; hits
	/// holds the latest menu raycast results.
	/// </summary>
	public static Camera _camera;
	public static RaycastHit[] hits;
	public static int lastRaycastHitIdx;
	public static GameObject lastObjHit;
	public static GameObject lastItemHit;
	public static LayerMask currentLayer;

	private GameObject tempMaskCamera;
	private BlurEffect blurFx;
	private Hashtable blurHash;
	private Hashtable blurHash2;

	private bool stopRaycast;
	/// <summary>
	/// Holds the cursor visibility captured when the menu opens, written back in OnDestroy.
	/// </summary>
	private bool cursorState = true;

	void Start () {

		Debug.Log("OpenInGameMenu");

		InputManager.raycastEnabled = false;	
		Interface.EnableGuiRaycast(false);
		Interface._instance.ShowGui(false);

		if(InputManager._instance.zoomInstance != null)
			Destroy(InputManager._instance.zoomInstance);

		//MaskCamera
		if(InputManager.currentLayer.value == LayerMask.NameToLayer("HO")) {
			tempMaskCamera = GameObject.Find("MaskCamera");
		}

		cursorState = Interface._instance.cursor.renderer.enabled;
		Interface._instance.cursor.renderer.enabled = true;
		Interface._instance.cursor.renderer.enabled = false;

		helpText.renderer.enabled = false;

		if(tempMaskCamera != null) {
			tempMaskCamera.transform.parent = GameObject.Find(LogicManager.currentAct.currentAmbiente.id).transform;
			tempMaskCamera.transform.position = new Vector3(-10,-10,-9);			
		}

		// Stores a layer index, not a bitmask; RaycastUpdate shifts it into a mask.
		currentLayer = LayerMask.NameToLayer("IGMENU");
		_camera = GameObject.Find("IGMENU_Camera").GetComponent<Camera>();

		if(LogicManager.currentActiveLogicElement == LogicManager.currentAct.currentAmbiente) {
			blurFx = Camera.main.GetComponent<BlurEffect>();
			blurHash = iTween.Hash("name","blur", "from",0.3, "to",1, "time",0.1f, "onupdate","BlurFadeIn");
			blurHash2 = iTween.Hash("name","blur", "from",1, "to",0.3, "time",0.1f, "onupdate","BlurFadeOut", "oncomplete", "BlurFadeOutEnd");
			blurFx.enabled = true;
			iTween.ValueTo(LogicManager.InstanceLogicManager().gameObject, blurHash);		
		}
	}

	void OnDestroy() {
		InputManager.raycastEnabled = true;	
		Interface.EnableGuiRaycast(true);
		Interface._instance.ShowGui(true);

		Interface._instance.cursor.renderer.enabled = cursorState;
		Interface._instance.cursor.renderer.enabled = false;

		if(tempMaskCamera != null) {
			tempMaskCamera.transform.parent = Interface._instance.cursor.transform;
			tempMaskCamera.transform.localPosition = new Vector3(0,0,0);
		}
	}

	public void BlurFadeIn(float val) {

		if(blurFx != null) {
			// With val at 0.3 this gives 1 iteration and spread 0.075; at 1 it gives 5 iterations
			// and spread 0.25.
			blurFx.iterations = (int)(val*5);
			blurFx.blurSpread = val/4;
		}		
	}

	public void BlurFadeOut(float val) {
		if(blurFx != null) {
			// Fading val from 1 to 0.3 takes iterations from 7 down to 2, because (int)2.1 is 2.
			blurFx.iterations = (int)(val*7);
			blurFx.blurSpread = val/4;
		}	
	}

	public void BlurFadeOutEnd() {
		if(blurFx != null) {
			blurFx.enabled = false;
		}
	}

	public static void RaycastUpdate(float distance) {
		Ray raycastRay = _camera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y,0));
		// If IGMENU were layer 9, the mask would be 1 << 9 = 512, so only colliders on that layer
		// are hit, within the given distance.
		hits = Physics.RaycastAll(raycastRay, distance, 1 << currentLayer.value);
	}

	public static bool RaycastHit(GameObject checkObj) {
		// hits is null until the first FixedUpdate has run, so early clicks match nothing.
		if(hits == null)
			return false;

		// After the loop this is the matching hit's index, or hits.Length when no hit matches.
		lastRaycastHitIdx = 0;
		foreach (RaycastHit hit in hits) {
			if(hit.collider.gameObject == checkObj) {
				return true;
			}
			lastRaycastHitIdx++;
		}

		return false;
	}

	void FixedUpdate () {
		if(stopRaycast == false)
			RaycastUpdate(100f);
	}

	void GoToMainMenu() {
		LogicManager.LoadNextLogicScene();
		Application.LoadLevel("MENU");
	}
	
	void Update () {

		if(Input.GetMouseButtonUp(0)) {
			if(RaycastHit(bContinue) == true) {

				if(LogicManager.currentActiveLogicElement == LogicManager.currentAct.currentAmbiente) {
					LogicManager.InstanceLogicManager().SetBlur();

					blurFx = Camera.main.GetComponent<BlurEffect>();
					blurHash = iTween.Hash("name","blur", "from",0.3, "to",1, "time",0.1f, "onupdate","BlurFadeIn");
					blurHash2 = iTween.Hash("name","blur", "from",1, "to",0.3, "time",0.1f, "onupdate","BlurFadeOut", "oncomplete", "BlurFadeOutEnd");
					blurFx.enabled = true;
					iTween.ValueTo(LogicManager.InstanceLogicManager().gameObject, blurHash2);					

				}

				// Destroying the object runs OnDestroy, which re-enables game raycasting and the
				// GUI.
				Destroy(this.gameObject);
			}

			if(RaycastHit(bMenu) == true) {

				HOEngine.SaveGame();

				stopRaycast = true;

				// The save runs immediately, while the scene load waits one second.
				Invoke("GoToMainMenu", 1f);
			}

			if(RaycastHit(bOptions) == true) {
			}

			if(RaycastHit(bOk) == true) {

				Hashtable hash = iTween.Hash("position", new Vector3(0,0,-0.5f), "islocal", true, "time", 1f );
				iTween.MoveTo(_camera.gameObject, hash);
			}

		}
	}
}
