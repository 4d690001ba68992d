/*
 * Turns mouse input into game events and cursor feedback, one InputUpdate call at a time. Each
 * call casts a ray from the real or fake cursor against the single layer in currentLayer and keeps
 * every hit in hits. From those hits it picks the object with the highest layer index, fires
 * mouse-over events and sets the cursor icon, then raises button events to subscribers. A left
 * click also starts drags, counts rapid clicks and runs the action for the clicked object's tag. A
 * dragged object follows the pointer until the button is released. It then goes back to its start
 * unless a DragComplete handler calls DragSuccess. Most state is static, so the other scripts read
 * it directly.
 */
using UnityEngine;

/// <summary>
/// One scene instance is expected: Start stores it in _instance and builds the argument objects
/// that InputUpdate reuses every frame.
/// </summary>
public class InputManager : MonoBehaviour {

	GameObject cursor;
	public Interface _gui;
	/// <summary>
	/// When false, InputUpdate still raycasts and updates drag-target hover, but returns before
	/// raising mouse events or running DragUpdate.
	/// </summary>
	public static bool raycastEnabled = true;
	public static InputManager _instance;
	private InputEventArgs args;
	private MouseOverArgs over_args;

	/// <summary>
	/// Results of the last RaycastUpdate. Physics.RaycastAll gives no order, so any "first" match
	/// in these loops is arbitrary.
	/// </summary>
	public static RaycastHit[] hits;
	/// <summary>
	/// Set by RaycastHit to the index of the matching hit, or to hits.Length when nothing matches.
	/// </summary>
	public static int lastRaycastHitIdx = 0;
	/// <summary>
	/// Winner of the current priority pass, shared by the mouse-over check and the drag-target
	/// check. Each pass clears it first.
	/// </summary>
	public static GameObject lastObjHit;

	/// <summary>
	/// Holds a layer index, not a bitmask. RaycastUpdate shifts it into a mask.
	/// </summary>
	public static LayerMask currentLayer;
	
	/// <summary>
	/// Subtracted on drag start and added back on drag end. With -5 the dragged object's z goes up
	/// by 5, for example from 0 to 5, and then back to 0.
	/// </summary>
	public static float draggin_z = -5f;

	/// <summary>
	/// When true, RaycastUpdate shoots from fakeCursor's position instead of from the mouse.
	/// </summary>
	public static bool fakeCursorEnabled = false;
	public static GameObject fakeCursor;

	public static GameObject draggedObj;
	/// <summary>
	/// Object that was just released and is sliding back to repos_dragged_StartPos in DragUpdate.
	/// DragSuccess clears it.
	/// </summary>
	public static GameObject repos_dragged;
	/// <summary>
	/// Grab point relative to the object's position, so the spot that was clicked stays under the
	/// pointer while dragging.
	/// </summary>
	static Vector3 dragOfs;
	static Vector3 draggedObj_StartPos;
	static Vector3 repos_dragged_StartPos;

	private DragArgs drag_args;

	void Start () {

		_instance = this;
		// These instances are reused every frame, so a handler that keeps one sees its fields
		// change on later frames.
		args = new InputEventArgs();
		over_args = new MouseOverArgs();
		drag_args = new DragArgs();

		cursor = GameObject.Find("Cursor");
		
		// NameToLayer returns an int index, which converts to a LayerMask whose value is that
		// index.
		currentLayer = LayerMask.NameToLayer("AM");
	}
	
	#region mouse down/up events
	public delegate void MouseButtonPressed (InputEventArgs e);
	/// <summary>
	/// Raised from InputUpdate on the frame a button goes down (Pressed) or up (Released). All four
	/// carry the same args object.
	/// </summary>
	public static event MouseButtonPressed Pressed0, Pressed1, Released0, Released1;

	public static void Mouse0DownAttach (MouseButtonPressed attach) {
		Pressed0 += attach;
	}

	public static void Mouse0DownDetach (MouseButtonPressed detach) {
		Pressed0 -= detach;
	}

	public static void Mouse0UpAttach (MouseButtonPressed attach) {
		Released0 += attach;
	}
	
	public static void Mouse0UpDetach (MouseButtonPressed detach) {
		Released0 -= detach;
	}
	
	public static void Mouse1DownAttach (MouseButtonPressed attach) {
		Pressed1 += attach;
	}	

	public static void Mouse1DownDetach (MouseButtonPressed detach) {
		Pressed1 -= detach;
	}

	public static void Mouse1UpAttach (MouseButtonPressed attach) {
		Released1 += attach;
	}
	
	public static void Mouse1UpDetach (MouseButtonPressed detach) {
		Released1 -= detach;
	}
	
	public static void MouseOverAttach (MouseOver attach) {
		Over += attach;
	}

	public static void MouseOverDetach (MouseOver detach) {
		Over -= detach;
	}

	#endregion
	#region mouse over events
	public delegate void MouseOver (MouseOverArgs e);

	public static event MouseOver Over, OverDragTarget;

	public static void Clear () {
	}
	#endregion
	
	
	#region Raycasting and triggering delegate events

	/// <summary>
	/// Each raiser checks for null because invoking an event with no subscribers would throw.
	/// </summary>
	static void MouseButton0Pressed (InputEventArgs e) {
		if (Pressed0 != null) {
			Pressed0(e);
		}
	}
	
	static void MouseButton1Pressed (InputEventArgs e) {
		if (Pressed1 != null) {
			Pressed1(e);
		}
	}

	static void MouseButton0Released (InputEventArgs e) {
		if (Released0 != null) {
			Released0(e);
		}
	}
	
	static void MouseButton1Released (InputEventArgs e) {
		if (Released1 != null) {
			Released1(e);
		}
	}

	static void MouseOverObj (MouseOverArgs e) {
		if (Over != null) {
			Over(e);
		}
	}
	
	/// <summary>
	/// The fake-cursor ray starts at the cursor's x and y on the z = 0 plane and points along +z.
	/// Ray normalizes the direction, so only distance limits the cast. The mask is one bit: for
	/// layer 8, 1 &lt;&lt; 8 = 256.
	/// </summary>
	public static void RaycastUpdate (float distance) {
		Ray screenRay;
		
		if (fakeCursorEnabled)
			screenRay = new Ray(new Vector3(fakeCursor.transform.position.x, fakeCursor.transform.position.y, 0f), new Vector3(0,0,10f));
		else
			screenRay = Camera.mainCamera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
				
		hits = Physics.RaycastAll(screenRay, distance, (1 << currentLayer.value));
		Debug.DrawRay(screenRay.origin, screenRay.direction*10f, Color.yellow);
	}
	
	/// <summary>
	/// Walks hits and counts up until checkObj is found. For hits [A, B, C], looking for C gives
	/// index 2 and true. A miss leaves the index at 3, which is past the end, so callers must only
	/// index hits after a true result.
	/// </summary>
	public static bool RaycastHit (GameObject checkObj) {
		if (hits == null)
			return false;
		
		lastRaycastHitIdx = 0;
		foreach (RaycastHit h in hits) {
			if (h.collider.gameObject == checkObj)
				return true;
			lastRaycastHitIdx++;
		}

		return false;
	}
	
	/// <summary>
	/// Moves last frame's winner to prev_over_obj, then runs CheckPriority over every hit to choose
	/// new_over_obj. With no hits the new object is null.
	/// </summary>
	void CheckRaycastHitPriority () {
		over_args.prev_over_obj = lastObjHit;
		lastObjHit = null;
		
		if (hits == null) {
			over_args.new_over_obj = lastObjHit;
			return;
		}

		foreach (RaycastHit h in hits) {
			CheckPriority(h.collider.gameObject);
		}

		over_args.new_over_obj = lastObjHit;
	}
	
	/// <summary>
	/// A higher layer index wins. If one object is on layer 8 and another on layer 9, the layer 9
	/// object is chosen. On equal layers the hit checked first stays.
	/// </summary>
	void CheckPriority (GameObject checkObj) {
		if (lastObjHit == null || lastObjHit.layer < checkObj.layer)
			{lastObjHit = checkObj;}
	}

	/// <summary>
	/// InputUpdate calls this before CheckRaycastHitPriority, so it compares the winners picked on
	/// the previous frame. It fires Over only when the winner changed. The cursor icon follows the
	/// tag only when no GUI element is under the pointer; otherwise it goes back to the default.
	/// </summary>
	void CheckMouseOver () {
		if (over_args.new_over_obj != over_args.prev_over_obj) {
			MouseOverObj(over_args);
		
			/// cursor over
			if (Interface.lastObjHit == null && over_args.new_over_obj != null) {
				if (over_args.new_over_obj.tag == "MgTrigger") {
					Cursor.SetCursorType(Cursor.CursorType.ZOOM);
				} else if(over_args.new_over_obj.tag == "VrTrigger") {
					Cursor.SetCursorType(Cursor.CursorType.ZOOM);
				} else if(over_args.new_over_obj.tag == "Item" || over_args.new_over_obj.tag == "VR" || over_args.new_over_obj.tag == "Action") {
					Cursor.SetCursorType(Cursor.CursorType.ACTION);
				} else if(over_args.new_over_obj.tag == "ItemTrigger") {
					Cursor.SetCursorType(Cursor.CursorType.EQUIP);
				} else if(over_args.new_over_obj.tag == "Trigger") {
					// For a Trigger, a missing or disabled Trigger_AM gives the default cursor. A
					// name containing "EXIT" gives the exit cursor. An unlockWithObj other than
					// the text "null" gives the equip cursor. Any other Trigger gives the action
					// cursor.
					var trigger = over_args.new_over_obj.GetComponent<Trigger_AM>();

					if (trigger == null || !trigger.enabled) {
						Cursor.SetCursorType(Cursor.CursorType.DEFAULT);
					} else if (trigger != null && trigger.name.Contains("EXIT")) {
						Cursor.SetCursorType(Cursor.CursorType.EXIT);
					} else if (trigger != null && trigger.unlockWithObj != "null") {
						Cursor.SetCursorType(Cursor.CursorType.EQUIP);
					} else {
						Cursor.SetCursorType(Cursor.CursorType.ACTION);						
					}

				} else if(over_args.new_over_obj.tag == "Exits") {
					// Exits carrying an ExitZoom component show the zoom cursor, and all other
					// exits show the exit cursor.
					if(over_args.new_over_obj.GetComponent<ExitZoom>() != null)
					{
						Cursor.SetCursorType(Cursor.CursorType.ZOOM);
					}
					else
					{
						Cursor.SetCursorType(Cursor.CursorType.EXIT);
					}

				} else if(over_args.new_over_obj.tag == "Talk") {
					Cursor.SetCursorType(Cursor.CursorType.TALK);

				} else Cursor.SetCursorType(Cursor.CursorType.DEFAULT);
					
			} else Cursor.SetCursorType(Cursor.CursorType.DEFAULT);

		}
	}
	
	#endregion

	#region draggin events
	public delegate void DragEvent (DragArgs e);
	/// <summary>
	/// DragStarted fires from StartDrag and DragComplete fires from EndDrag. Both pass drag_args,
	/// which is reused across drags.
	/// </summary>
	public static event DragEvent DragStarted, DragComplete;
	
	static void DragStart (DragArgs e) {
		if (DragStarted != null) {
			DragStarted(e);
		}
	}
	
	static void DragEnd (DragArgs e) {
		if (DragComplete != null) {
			DragComplete(e);
		}
	}

	static void OverDragT (MouseOverArgs e) {
		if (OverDragTarget != null) {
			OverDragTarget(e);
		}
	}

	public static void DragStartAttach (DragEvent attach) {
		DragStarted += attach;
	}
	
	public static void DragStartDetach (DragEvent detach) {
		DragStarted -= detach;
	}

	public static void DragEndAttach (DragEvent attach) {
		DragComplete += attach;
	}
	
	public static void DragEndDetach (DragEvent detach) {
		DragComplete -= detach;
	}

	public static void OverDragAttach (MouseOver attach) {
		OverDragTarget += attach;
	}
	
	public static void OverDragDetach (MouseOver detach) {
		OverDragTarget -= detach;
	}


	/// <summary>
	/// Stores the start position before moving the object on z, so the slide back returns it to its
	/// true start. target_obj is reset so that a drop onto no target reports null.
	/// </summary>
	public void StartDrag (GameObject draggy, Vector3 hitPos) {
		draggedObj = draggy;
		drag_args.drag_obj = draggedObj;
		drag_args.target_obj = null;
		draggedObj_StartPos = draggedObj.transform.position;
		//move dragged object on z -> behind
		Vector3 position = draggedObj.transform.position;
		position.z -= draggin_z;
		draggedObj.transform.position = position;

		dragOfs = hitPos;
		DragStart(drag_args);
	}
		
	/// <summary>
	/// Puts z back first, then takes the drop target from this frame's hits. If several DragTarget
	/// objects are hit, the last one in the loop wins. The object is then handed to repos_dragged,
	/// so it slides back unless a DragComplete handler calls DragSuccess.
	/// </summary>
	void EndDrag () {
		Vector3 position = draggedObj.transform.position;
		position.z += draggin_z;
		draggedObj.transform.position = position;

		// find target
		foreach (RaycastHit h in hits) {
			if (h.collider.gameObject.tag == "DragTarget") {
				drag_args.target_obj = h.collider.gameObject;
			}
		}
		repos_dragged = draggedObj;
		repos_dragged_StartPos = draggedObj_StartPos;
		draggedObj = null;
		DragEnd(drag_args);
	}

	/// <summary>
	/// Clearing repos_dragged stops the slide back, so the object stays where it was dropped, with
	/// its z already restored.
	/// </summary>
	public static void DragSuccess() {
		draggedObj = null;
		repos_dragged = null;
	}
	
	/// <summary>
	/// Only the first Draggable in hits is dragged; any other under the pointer stays where it is.
	/// </summary>
	void CheckDrag () {
		foreach (RaycastHit h in hits) {
			if (h.collider.gameObject.tag == "Draggable") {
				// The offset is the hit point minus the object's position. For example, a hit at
				// (2,1) on an object at (1,1) gives an offset of (1,0).
				StartDrag(h.collider.gameObject, h.point - h.collider.gameObject.transform.position);
				break;
			}
		}
	}

	/// <summary>
	/// Fires OverDragTarget when the hovered object changes and either the new or the old one is a
	/// DragTarget. Handlers therefore see both entering and leaving a target.
	/// </summary>
	void CheckMouseOverDragTarget () {	
		if (over_args.new_over_obj != over_args.prev_over_obj) {
			if ((over_args.new_over_obj != null && over_args.new_over_obj.tag == "DragTarget") ||
				(over_args.prev_over_obj != null && over_args.prev_over_obj.tag == "DragTarget")) {
				OverDragT(over_args);
			}
		}
	}

	/// <summary>
	/// Works like CheckRaycastHitPriority, but only DragTarget objects can win. InputUpdate uses it
	/// while something is dragged or raycasting is off.
	/// </summary>
	void CheckRaycastHitDragTarget () {
		over_args.prev_over_obj = lastObjHit;
		lastObjHit = null;
		
		if (hits == null)
			return;

		foreach (RaycastHit h in hits) {
			if (h.collider.gameObject.tag == "DragTarget") {
				CheckPriority(h.collider.gameObject);
			}
		}

		over_args.new_over_obj = lastObjHit;
	}
	
	/// <summary>
	/// The release is found by polling the button state, not by an up event. While the button is
	/// held, the pointer's world point minus dragOfs becomes the new position, z is kept, and the
	/// method returns early, so no slide back runs in the same frame.
	/// </summary>
	void DragUpdate () {
		if (draggedObj != null) {
			// check if button released
			if (!Input.GetMouseButton(0)) {
				EndDrag();
				
			} else {
				//update dragged object position
		        Vector3 mouse_w = Camera.mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		        mouse_w -= dragOfs;
				mouse_w.z = draggedObj.transform.position.z;
				draggedObj.transform.position = mouse_w;
				return;
			}
		}
		if (repos_dragged != null) {
			if (repos_dragged.GetComponent<Rigidbody>() != null) {
				repos_dragged = null;
			} else {
				// Each frame covers 40% of the remaining distance: 10 units away becomes 6, then
				// 3.6, then 2.16. Unity's Vector3 equality is approximate, so the loop ends once
				// the object is close enough. Objects with a Rigidbody are dropped from the slide
				// at once.
				repos_dragged.transform.position = Vector3.Lerp(repos_dragged.transform.position, repos_dragged_StartPos, 0.4f);
				if (repos_dragged.transform.position == repos_dragged_StartPos)
				repos_dragged = null;
			}
		}
	}
	#endregion
	
	//Click Spam
	int iClick = 0;
	public bool isSpamCounterActive = false;
	private int typeSpamCounter = 0;
	private GameObject spamGameObject;
	
	public GameObject zoomTemplate;
	public GameObject zoomInstance;
	
	/// <summary>
	/// Only on the HO layer, while the hidden-object scene has not ended. A click that hits a scene
	/// object, with no GUI under it, resets the count. Each click restarts a 0.5 s reset timer, so
	/// five clicks in a row, each within 0.5 s of the last, start the penalty.
	/// </summary>
	private void CheckClickSpam () {
		if (currentLayer.value == LayerMask.NameToLayer("HO")) {
			if (Interface._instance.isHoEnded)
				return;
				
			// While the penalty runs, clicks do not add up toward a new one.
			if (isSpamCounterActive) {
				iClick = 0;
				return;
			}
			
			if (lastObjHit != null && Interface.lastObjHit == null) {
				ResetClickSpamCounter();
			}
	
			CancelInvoke("ResetClickSpamCounter");
			Invoke("ResetClickSpamCounter", 0.5f);
			
			if (++iClick >= 5) {
				SpamCounterStart();
			}

		}
	}
	
	void ResetClickSpamCounter () {
		iClick = 0;
	}
	
	void SpamCounterStart () {
		// The int overload excludes 6, so this gives 0 to 5. A 5 falls to the default case.
		typeSpamCounter = Random.Range(0,6);
		
		if (zoomInstance != null) {
			Destroy(zoomInstance);
		}

		GameObject maskCamera = GameObject.Find("MaskCamera");
		// In a "mask" hidden-object scene no particle or sound plays, and only the mask is turned
		// off. The other types get one of six effects, placed at the pointer or, for type 3, at
		// (0,2,0). Types 1 and 2 follow the cursor.
		if((LogicManager.currentActiveLogicElement as LE_HiddenObject).type != "mask")
		{		
			
			Ariel.Play("mouseNegativo_sfx");
		
			switch (typeSpamCounter) {
				case 0:
					spamGameObject = Resources.Load("Prefabs/Particles/SpamCounter01") as GameObject;
					spamGameObject = Instantiate(spamGameObject, Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f)), new Quaternion(0, 0, 0, 0)) as GameObject;
					break;
				case 1:
					spamGameObject = Resources.Load("Prefabs/Particles/SpamCounter02") as GameObject;
					spamGameObject = Instantiate(spamGameObject, Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f)), new Quaternion(0, 0, 0, 0)) as GameObject;
					spamGameObject.transform.parent = cursor.transform;
					break;
				case 2:
					spamGameObject = Resources.Load("Prefabs/Particles/SpamCounter03") as GameObject;
					spamGameObject = Instantiate(spamGameObject, Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f)), new Quaternion(0, 0, 0, 0)) as GameObject;
					spamGameObject.transform.parent = cursor.transform;
					spamGameObject.transform.localPosition = Vector3.zero;
					break;
				case 3:
					spamGameObject = Resources.Load("Prefabs/Particles/SpamCounter04") as GameObject;
					spamGameObject = Instantiate(spamGameObject, new Vector3(0f, 2f, 0f), new Quaternion(0, 0, 0, 0)) as GameObject;
					break;
				case 4:
					spamGameObject = Resources.Load("Prefabs/Particles/SpamCounter05") as GameObject;
					spamGameObject = Instantiate(spamGameObject, Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f)), new Quaternion(0, 0, 0, 0)) as GameObject;
					Interface.guiCamera.gameObject.GetComponent<MotionBlur>().enabled = true;
					break;
				default:
					spamGameObject = Resources.Load("Prefabs/Particles/ExplosionSimple") as GameObject;
					spamGameObject = Instantiate(spamGameObject, Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f)), new Quaternion(0, 0, 0, 0)) as GameObject;
					Ariel.Play("nearExplosion_sfx");
					break;
			}
		} else {
			if(maskCamera != null) maskCamera.GetComponent<MaskCamera>().DisableMask();
		}
		
		// For 3.5 s the cursor is hidden and locked and scene raycasting is off. SpamCounterStop
		// undoes this.
		isSpamCounterActive = true;
		cursor.renderer.enabled = false;
		raycastEnabled = false;
		cursor.GetComponent<Cursor>().LockCursor(true);
		Interface.EnableGuiRaycast(true);
		Invoke("SpamCounterStop", 3.5f);
		
	}
	
	/// <summary>
	/// Returns at once if no penalty is running. Otherwise it undoes what SpamCounterStart set:
	/// motion blur or mask, the particle object, the raycast flag and the cursor lock.
	/// </summary>
	public void SpamCounterStop () {
		
		Debug.Log("++++ Stopping spam effect");
		
		if (!isSpamCounterActive)
			return;
		
		GameObject maskCamera = GameObject.Find("MaskCamera");
		if((LogicManager.currentActiveLogicElement as LE_HiddenObject).type != "mask")
		{		
			switch (typeSpamCounter) {
				case 0:
					break;
				case 4:
					Interface.guiCamera.gameObject.GetComponent<MotionBlur>().enabled = false;
					break;
			}

			cursor.renderer.enabled = false;
		} else {	
			
			if(maskCamera != null) maskCamera.GetComponent<MaskCamera>().EnableMask();
		}
		Interface.guiCamera.gameObject.GetComponent<MotionBlur>().enabled = false;
		fakeCursorEnabled = false;
		Destroy(spamGameObject);
		isSpamCounterActive = false;
		raycastEnabled = true;
		cursor.GetComponent<Cursor>().LockCursor(false);
		Interface.EnableGuiRaycast(true);
		
	}

	public float mouseClickTimer = 0f;

	/// <summary>
	/// Raycasts to 100 units, then updates hover state with the normal pass, or with the
	/// drag-target pass while dragging or while raycasting is off. Then it fills args and raises
	/// the button events. DragUpdate runs last, and only when raycasting is on.
	/// </summary>
	public void InputUpdate() {

		//raycast with max distance
		RaycastUpdate(100f); 

		if(draggedObj == null && raycastEnabled) {
		//check any dragged object					
			//mouse over events for "normal" objects
				CheckMouseOver();
				CheckRaycastHitPriority();
		} else {
			//mouse over events for objects which can accept draggiable items
			//if dragged item is not released over target reset dragged item, else trigger success of drop target event	
				CheckMouseOverDragTarget();
				CheckRaycastHitDragTarget();
		}

		if (!raycastEnabled)
			return;

		//set up input args
		args.mouse_pos = Input.mousePosition;
		// RaycastHit sets lastRaycastHitIdx to lastObjHit's place in this frame's hits.
		if (lastObjHit != null && RaycastHit(lastObjHit)) {
			args.hit_obj = lastObjHit;
			args.hit_pos = hits[lastRaycastHitIdx].point;
		} else {
			args.hit_obj = null;
			args.hit_pos = Vector3.zero;
		}

		//mouse button events
		if (raycastEnabled) {
			// zoom ho
			if (Input.GetAxis("Mouse ScrollWheel") > 0f) {
				// Scrolling up opens one zoom lens under the cursor. This happens only in a
				// hidden-object scene that is not a mask type and only while no penalty runs.
				// Scrolling down removes the lens.
				if (currentLayer.value == LayerMask.NameToLayer("HO") && zoomInstance == null && (LogicManager.currentActiveLogicElement as LE_HiddenObject).type != "mask" && !isSpamCounterActive) {
					zoomInstance = Instantiate(zoomTemplate) as GameObject;
					zoomInstance.transform.parent = cursor.transform;
					zoomInstance.transform.localPosition = Vector3.zero;
				}
			}
			else if (Input.GetAxis("Mouse ScrollWheel") < 0f) {
				if (currentLayer.value == LayerMask.NameToLayer("HO")) {
					if (zoomInstance != null)
						Destroy(zoomInstance);
				}
			}
			
			if (Input.GetMouseButtonDown(0)) {
				mouseClickTimer = 0.150f;

				// Subscribers hear the press before the drag check, the click-spam count and the
				// tag actions below.
				MouseButton0Pressed(args);

				CheckDrag();

				CheckClickSpam();
				
				// Tag actions run only when a scene object is hit and no GUI element is under the
				// pointer. In a hidden-object scene the click goes to the handler for the scene
				// type, and tags are ignored.
				if (lastObjHit != null && Interface.lastObjHit == null) {
					if (currentLayer.value == LayerMask.NameToLayer("HO")) {
						if ((LogicManager.currentActiveLogicElement as LE_HiddenObject).type == "object") {
							UpdateHO();
						} else if ((LogicManager.currentActiveLogicElement as LE_HiddenObject).type == "profile") {
							UpdateHP();
						} else if ((LogicManager.currentActiveLogicElement as LE_HiddenObject).type == "mask") {
							UpdateHM();
						}
					} else if (lastObjHit.tag == "Exits") {
						// The scene name is the text after "To" in the exit object's
						// name; a name with no "To" makes nameParts[1] throw.
						string[] nameParts = lastObjHit.name.Split(new string[] {"To"} , System.StringSplitOptions.None);
						Debug.Log(nameParts[1]);
						LogicManager.LoadAmbiente(nameParts[1]);
						Cursor.SetCursorType(Cursor.CursorType.DEFAULT);
					} else if (lastObjHit.tag == "Item") {
						GameObject.Find("LogicManager").GetComponent<LogicManager>().GiveItem(lastObjHit);
						Ariel.Play ("menuWindowOpen_sfx");
						Cursor.SetCursorType(Cursor.CursorType.DEFAULT);
					} else if (lastObjHit.tag == "MgTrigger") {
						GameObject.Find("LogicManager").GetComponent<LogicManager>().StartMinigame();
						Cursor.SetCursorType(Cursor.CursorType.DEFAULT);
					} else if (lastObjHit.tag == "VrTrigger") {
						GameObject.Find("LogicManager").GetComponent<LogicManager>().StartVistaRavvicinata(lastObjHit.name);
						Cursor.SetCursorType(Cursor.CursorType.DEFAULT);
					}
				}
			}
			
			if (Input.GetMouseButtonDown(1)) {
				MouseButton1Pressed(args);
			}
			
			if (Input.GetMouseButtonUp(0)) {
				MouseButton0Released(args);
			}
			
			if (Input.GetMouseButtonUp(1)) {
				MouseButton1Released(args);
			}
		}
		
		DragUpdate();
	}

	/// <summary>
	/// Calls the GUI for every hoObject whose id equals the clicked object's name, so duplicate ids
	/// give several calls. UpdateHP and UpdateHM do the same for the profile and mask handlers.
	/// </summary>
	void UpdateHO() {

		foreach (hoObject ho in (LogicManager.currentActiveLogicElement as LE_HiddenObject).hiddenObjects) {
			if (ho.id == lastObjHit.name)
				_gui.OnHOClick(ho, lastObjHit);
		}
	}
	
	void UpdateHP() {
		foreach (hoObject ho in (LogicManager.currentActiveLogicElement as LE_HiddenObject).hiddenObjects) {
			if (ho.id == lastObjHit.name)
				_gui.OnHPClick(ho, lastObjHit);
		}
	}
	
	void UpdateHM() {
		foreach (hoObject ho in (LogicManager.currentActiveLogicElement as LE_HiddenObject).hiddenObjects) {
			if (ho.id == lastObjHit.name)
				_gui.OnHMClick(ho, lastObjHit);
		}
	}
	
}
