/*
 * Drives a puzzle where seven coloured keys are dragged onto this object, and each key lights a
 * matching light and its lens flare. Start matches each light to a logic element looked up by the
 * light object's name. It registers missing elements and, for existing ones, shows or hides the
 * light from the saved done flag. OnDragEnd marks a key's element done and lights it. Once all
 * seven renderers are on, it sets end and asks the logic manager to run the trigger whose id
 * equals this object's name. Execute finishes the area only after end is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class Trigger_AM_AMIND08_cobra : Trigger_AM {
	
	public GameObject luceBlu;
	public GameObject luceArancio;
	public GameObject luceRosso;
	public GameObject luceVerde;
	public GameObject luceMagenta;
	public GameObject luceCiano;
	public GameObject luceGiallo;	
	
	public LensFlare lensRosso;
	public LensFlare lensArancio;
	public LensFlare lensGiallo;
	public LensFlare lensVerde;
	public LensFlare lensCiano;
	public LensFlare lensBlu;
	public LensFlare lensMagenta;
	
	LogicElement leBlu;
	LogicElement leRosso;
	LogicElement leArancio;
	LogicElement leGiallo;
	LogicElement leVerde;
	LogicElement leCiano;
	LogicElement leMagenta;
	
	/// <summary>
	/// Set only in OnDragEnd, once all seven lights are lit; it gates Execute so the area cannot
	/// complete early.
	/// </summary>
	bool end = false;
	
	public List<LensFlare> roomLens;
	
	void Start () {
		
		// get ref to logicManager
		LOGIC_MANAGER = LogicManager.InstanceLogicManager();
		
		// get dalla logica
		leBlu = LogicManager.FindLeInLogic(luceBlu.name);
		leRosso = LogicManager.FindLeInLogic(luceRosso.name);
		leArancio = LogicManager.FindLeInLogic(luceArancio.name);
		leGiallo = LogicManager.FindLeInLogic(luceGiallo.name);
		leVerde = LogicManager.FindLeInLogic(luceVerde.name);
		leCiano = LogicManager.FindLeInLogic(luceCiano.name);
		leMagenta = LogicManager.FindLeInLogic(luceMagenta.name);
		
		// A new element is registered and the light keeps its scene state. An existing element
		// drives visibility from its done flag, so a key placed earlier stays lit after a reload.
		if(leBlu == null) {
			LogicManager.AddLeInLogic(luceBlu.name, true, false);
		}
		else {
			if(leBlu.done) {
				luceBlu.renderer.enabled = true;
				lensBlu.enabled = true;
			}
			else {
				luceBlu.renderer.enabled = false;
				lensBlu.enabled = false;
			}
		}
		
		if(leRosso == null) {
			LogicManager.AddLeInLogic(luceRosso.name, true, false);
		}
		else {
			if(leRosso.done) {
				luceRosso.renderer.enabled = true;
				lensRosso.enabled = true;
			}
			else {
				luceRosso.renderer.enabled = false;
				lensRosso.enabled = false;
			}
		}
		
		if(leArancio == null) {
			LogicManager.AddLeInLogic(luceArancio.name, true, false);
		}
		else {
			if(leArancio.done) {
				luceArancio.renderer.enabled = true;
				lensArancio.enabled = true;
			}
			else {
				luceArancio.renderer.enabled = false;
				lensArancio.enabled = false;
			}
		}
		
		if(leGiallo == null) {
			LogicManager.AddLeInLogic(luceGiallo.name, true, false);
		}
		else {
			if(leGiallo.done) {
				luceGiallo.renderer.enabled = true;
				lensGiallo.enabled = true;
			}
			else {
				luceGiallo.renderer.enabled = false;
				lensGiallo.enabled = false;
			}
		}
		if(leVerde == null) {
			LogicManager.AddLeInLogic(luceVerde.name, true, false);
		}
		else {
			if(leVerde.done) {
				luceVerde.renderer.enabled = true;
				lensVerde.enabled = true;
			}
			else {
				luceVerde.renderer.enabled = false;
				lensVerde.enabled = false;
			}
		}
		
		if(leCiano == null) {
			LogicManager.AddLeInLogic(luceCiano.name, true, false);
		}
		else {
			if(leCiano.done) {
				luceCiano.renderer.enabled = true;
				lensCiano.enabled = true;
			}
			else {
				luceCiano.renderer.enabled = false;
				lensCiano.enabled = false;
			}
		}
		
		if(leMagenta == null) {
			LogicManager.AddLeInLogic(luceMagenta.name, true, false);
		}
		else {
			if(leMagenta.done) {
				luceMagenta.renderer.enabled = true;
				lensMagenta.enabled = true;
			}
			else {
				luceMagenta.renderer.enabled = false;
				lensMagenta.enabled = false;
			}
		}
		
		// Looked up again so the fields hold the elements registered above; OnDragEnd writes done
		// on them without a null check.
		leBlu = LogicManager.FindLeInLogic(luceBlu.name);
		leRosso = LogicManager.FindLeInLogic(luceRosso.name);
		leArancio = LogicManager.FindLeInLogic(luceArancio.name);
		leGiallo = LogicManager.FindLeInLogic(luceGiallo.name);
		leVerde = LogicManager.FindLeInLogic(luceVerde.name);
		leCiano = LogicManager.FindLeInLogic(luceCiano.name);
		leMagenta = LogicManager.FindLeInLogic(luceMagenta.name);
		
	}
	

	void Update () {
		
	}
	
	public override void Execute()
	{		
		// Without end set, a call does nothing and the trigger stays active.
		if(!end)
			return;
		
		LOGIC_MANAGER.Trigger_AM_Done();
		// Turning off the collider and the component ends interaction; disabling runs OnDisable,
		// which detaches both input handlers.
		gameObject.collider.enabled = false;
		enabled = false;
	}
    
	public void OnEnable()
	{
		// Both subscriptions are undone in OnDisable, so the handlers stay attached only while the
		// component is enabled.
		InputManager.Mouse0DownAttach(OnTrigger_AM_Click);
		Interface.DragComplete += OnDragEnd;
	}

	public void OnDisable()
	{
		InputManager.Mouse0DownDetach(OnTrigger_AM_Click);
		Interface.DragComplete -= OnDragEnd;
	}
	
	void OnDragEnd (DragArgs e)
	{
		// A key counts only when the drop landed on this object and the dragged item's name
		// matches that colour exactly. The seven checks are independent and repeat the same steps.
		if(InputManager.lastObjHit == gameObject && e.drag_obj.name == "ITEM_COBRAKEY_BLU") {
			Interface.DragSuccess(e.drag_obj);	
			luceBlu.renderer.enabled = true;
			lensBlu.enabled = true;
			leBlu.done = true;
		}
		
		if(InputManager.lastObjHit == gameObject && e.drag_obj.name == "ITEM_COBRAKEY_ARANCIO") {
			Interface.DragSuccess(e.drag_obj);	
			luceArancio.renderer.enabled = true;
			lensArancio.enabled = true;
			leArancio.done = true;
		}
		
		if(InputManager.lastObjHit == gameObject && e.drag_obj.name == "ITEM_COBRAKEY_ROSSO") {
			Interface.DragSuccess(e.drag_obj);	
			luceRosso.renderer.enabled = true;
			lensRosso.enabled = true;
			leRosso.done = true;
		}
		
		if(InputManager.lastObjHit == gameObject && e.drag_obj.name == "ITEM_COBRAKEY_VERDE") {
			Interface.DragSuccess(e.drag_obj);	
			luceVerde.renderer.enabled = true;
			lensVerde.enabled = true;
			leVerde.done = true;
		}
		
		if(InputManager.lastObjHit == gameObject && e.drag_obj.name == "ITEM_COBRAKEY_CIANO") {
			Interface.DragSuccess(e.drag_obj);	
			luceCiano.renderer.enabled = true;
			lensCiano.enabled = true;
			leCiano.done = true;
		}
		
		if(InputManager.lastObjHit == gameObject && e.drag_obj.name == "ITEM_COBRAKEY_MAGENTA") {
			Interface.DragSuccess(e.drag_obj);	
			luceMagenta.renderer.enabled = true;
			lensMagenta.enabled = true;
			leMagenta.done = true;
		}
		
		if(InputManager.lastObjHit == gameObject && e.drag_obj.name == "ITEM_COBRAKEY_GIALLO") {
			Interface.DragSuccess(e.drag_obj);	
			luceGiallo.renderer.enabled = true;
			lensGiallo.enabled = true;
			leGiallo.done = true;
		}
		
		// Completion is read from renderer state, not from done flags, so lights restored in Start
		// count. The check runs after every drop, including drops elsewhere.
		if(luceGiallo.renderer.enabled && luceMagenta.renderer.enabled && luceCiano.renderer.enabled && luceVerde.renderer.enabled && luceRosso.renderer.enabled && luceArancio.renderer.enabled && luceBlu.renderer.enabled)
		{
			end = true;
					
			// execute trigger
			LE_Trigger trig = new LE_Trigger(); 
			foreach(LE_Trigger t in LogicManager.currentAct.currentAmbiente.triggers)
			{
				if(t.id == name)
				{
					trig = t;
					break;
				}
			}
			LOGIC_MANAGER.ExecuteTrigger(trig);
		}
	}

}
