/*
 * Runs a candle puzzle with six buttons, each turning one candle's flames blue and tinting its
 * flickering light, plus a wrong button that resets them all. Start registers one logic element
 * per button and adds each as a hint. Clicking a correct button removes its hint, and a reset puts
 * missing hints back at the front of the list. After every click, the first flame renderer of each
 * candle is checked for the blue material. When all six match, two extra lights come on, the
 * buttons' colliders are turned off and the trigger whose id equals this object's name is run.
 */
using UnityEngine;
using System.Collections.Generic;

public class Trigger_AM_AMIND13_candele : Trigger_AM	
{	
	public ParticleRenderer[] candela1;
	public ParticleRenderer[] candela2;
	public ParticleRenderer[] candela3;
	public ParticleRenderer[] candela4;
	public ParticleRenderer[] candela5;
	public ParticleRenderer[] candela6;
	
	public LightTremble2 light1;
	public LightTremble2 light2;
	public LightTremble2 light3;
	public LightTremble2 light4;
	public LightTremble2 light5;
	public LightTremble2 light6;
	public Light light7a;
	public Light light7b;
	
	public Material flameBlue;
	public Material flameOrange;
	
	/// <summary>
	/// Buttons whose colliders are switched off once the puzzle is solved or a game is continued.
	/// </summary>
	public List<GameObject> listabbottoni;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		// get ref to logicManager
		LOGIC_MANAGER = LogicManager.InstanceLogicManager();
		
		// Six hint elements are registered, one per button. The id check keeps a reload from
		// adding the same hint twice.
		LogicElement le = new LogicElement();
		// Every element shares the name AMIND13 and differs only by id; the click handler,
		// ResetCandele and RemoveAllHInts all match hints by id.
		le.id = "CANDELABUTTON01";
		le.active = true;
		le.done = false;
		le.name = "AMIND13";
		LogicManager.AddLeInLogic(le);
		if(!LogicManager.NewHintsList.Exists(h => h.id == le.id)) {
			LogicManager.NewHintsList.Add(le);
		}
		
		le = new LogicElement();
		le.active = true;
		le.done = false;
		le.name = "AMIND13";
		le.id = "CANDELABUTTON02";
		LogicManager.AddLeInLogic(le);
		if(!LogicManager.NewHintsList.Exists(h => h.id == le.id)) {
			LogicManager.NewHintsList.Add(le);
		}
		
		le = new LogicElement();
		le.active = true;
		le.done = false;
		le.name = "AMIND13";
		le.id = "CANDELABUTTON03";
		LogicManager.AddLeInLogic(le);
		if(!LogicManager.NewHintsList.Exists(h => h.id == le.id)) {
			LogicManager.NewHintsList.Add(le);
		}
		
		le = new LogicElement();
		le.active = true;
		le.done = false;
		le.name = "AMIND13";
		le.id = "CANDELABUTTON04";
		LogicManager.AddLeInLogic(le);
		if(!LogicManager.NewHintsList.Exists(h => h.id == le.id)) {
			LogicManager.NewHintsList.Add(le);
		}
		
		le = new LogicElement();
		le.active = true;
		le.done = false;
		le.name = "AMIND13";
		le.id = "CANDELABUTTON05";
		LogicManager.AddLeInLogic(le);
		if(!LogicManager.NewHintsList.Exists(h => h.id == le.id)) {
			LogicManager.NewHintsList.Add(le);
		}
		
		le = new LogicElement();
		le.active = true;
		le.done = false;
		le.name = "AMIND13";
		le.id = "CANDELABUTTON06";
		LogicManager.AddLeInLogic(le);
		if(!LogicManager.NewHintsList.Exists(h => h.id == le.id)) {
			LogicManager.NewHintsList.Add(le);
		}
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
	}

	/// <summary>
	/// Executes this instance.
	/// </summary>
	public override void Execute ()
	{
		// Hints are dropped before the component disables itself, so no candle button stays listed
		// as a hint after completion.
		LOGIC_MANAGER.Trigger_AM_Done();
		RemoveAllHInts();
		enabled = false;
	}
	
	/// <summary>
	/// Colora the candela.
	/// </summary>
	/// <param name='candela'>
	/// Candela.
	/// </param>
	/// <param name='colorecandela'>
	/// Colorecandela.
	/// </param>
	/// <param name='luce'>
	/// Luce.
	/// </param>
	private void ColoraCandela(ParticleRenderer[] candela, Color colorecandela, LightTremble2 luce)
	{
		// The flames always receive flameBlue, whatever colour is passed; the colour only sets the
		// flicker start and end colours.
		Ariel.Play("mousePositivo_sfx",Ariel.SoundType.SFX, gameObject.name,false, true );
		foreach(ParticleRenderer flames in candela)
		{
			flames.material = flameBlue;
		}
		luce.startColor = colorecandela;
		luce.endColor = colorecandela;
	}
	
	/// <summary>
	/// Resets the candele.
	/// </summary>
	private void ResetCandele()
	{	
		// Only hints absent from the list are added back, and each goes to index 0: if all six had
		// been removed, the list then starts 06, 05, 04, 03, 02, 01. Logic elements are not
		// re-registered here.
		LogicElement le = new LogicElement();
		le.id = "CANDELABUTTON01";
		le.active = true;
		le.done = false;
		le.name = "AMIND13";
		if(!LogicManager.NewHintsList.Exists(h => h.id == le.id)) {
			LogicManager.NewHintsList.Insert(0, le);
		}
		
		le = new LogicElement();
		le.active = true;
		le.done = false;
		le.name = "AMIND13";
		le.id = "CANDELABUTTON02";
		if(!LogicManager.NewHintsList.Exists(h => h.id == le.id)) {
			LogicManager.NewHintsList.Insert(0, le);
		}
		
		le = new LogicElement();
		le.active = true;
		le.done = false;
		le.name = "AMIND13";
		le.id = "CANDELABUTTON03";
		if(!LogicManager.NewHintsList.Exists(h => h.id == le.id)) {
			LogicManager.NewHintsList.Insert(0, le);
		}
		
		le = new LogicElement();
		le.active = true;
		le.done = false;
		le.name = "AMIND13";
		le.id = "CANDELABUTTON04";
		if(!LogicManager.NewHintsList.Exists(h => h.id == le.id)) {
			LogicManager.NewHintsList.Insert(0, le);
		}
		
		le = new LogicElement();
		le.active = true;
		le.done = false;
		le.name = "AMIND13";
		le.id = "CANDELABUTTON05";
		if(!LogicManager.NewHintsList.Exists(h => h.id == le.id)) {
			LogicManager.NewHintsList.Insert(0, le);
		}
		
		le = new LogicElement();
		le.active = true;
		le.done = false;
		le.name = "AMIND13";
		le.id = "CANDELABUTTON06";
		if(!LogicManager.NewHintsList.Exists(h => h.id == le.id)) {
			LogicManager.NewHintsList.Insert(0, le);
		}
		
		// All six candles return to orange flames and white light, so the completion check fails
		// until every correct button is clicked again.
		Ariel.Play("mouseNegativo_sfx",Ariel.SoundType.SFX, gameObject.name,false, true );
		foreach(ParticleRenderer flames in candela1)
		{
			flames.material = flameOrange;
		}
		
		foreach(ParticleRenderer flames in candela2)
		{
			flames.material = flameOrange;
		}
		
		foreach(ParticleRenderer flames in candela3)
		{
			flames.material = flameOrange;
		}
		
		foreach(ParticleRenderer flames in candela4)
		{
			flames.material = flameOrange;
		}
		
		foreach(ParticleRenderer flames in candela5)
		{
			flames.material = flameOrange;
		}
		
		foreach(ParticleRenderer flames in candela6)
		{
			flames.material = flameOrange;
		}
		
		light1.endColor = Color.white;
		light2.endColor = Color.white;
		light3.endColor = Color.white;
		light4.endColor = Color.white;
		light5.endColor = Color.white;
		light6.endColor = Color.white;
		
		light1.startColor = Color.white;
		light2.startColor = Color.white;
		light3.startColor = Color.white;
		light4.startColor = Color.white;
		light5.startColor = Color.white;
		light6.startColor = Color.white;
	}
	
	/// <summary>
	/// Ons the trigger_ am_ click.
	/// </summary>
	/// <param name='e'>
	/// E.
	/// </param>
	public virtual void OnTrigger_AM_Click(InputEventArgs e)	
	{
		// A click that hit nothing is ignored before any name is compared.
		if(e.hit_obj == null)
			return;

		// Buttons and candles don't pair by number: 01 colours candela1 and 02 candela2, but 03
		// colours candela6, 04 candela3, 05 candela4 and 06 candela5.
		if(e.hit_obj.name == "CANDELABUTTON01")
		{
			ColoraCandela(candela1, Color.cyan, light1);
			// The button must carry a LensFlare on itself or a child, or this line throws.
			e.hit_obj.GetComponentInChildren<LensFlare>().enabled = true;
			
			foreach(LogicElement le in LogicManager.NewHintsList)
			{
				if(le.id == e.hit_obj.name) {
					// Breaking right after Remove stops the foreach from advancing over a modified
					// list, which would throw.
					LogicManager.NewHintsList.Remove(le);
					break;
				}
			}
		}
		if(e.hit_obj.name == "CANDELABUTTON02")
		{
			ColoraCandela(candela2, Color.cyan, light2);
			e.hit_obj.GetComponentInChildren<LensFlare>().enabled = true;
			
			foreach(LogicElement le in LogicManager.NewHintsList)
			{
				if(le.id == e.hit_obj.name) {
					LogicManager.NewHintsList.Remove(le);
					break;
				}
			}
		}
		if(e.hit_obj.name == "CANDELABUTTON04")
		{
			ColoraCandela(candela3, Color.cyan, light3);
			e.hit_obj.GetComponentInChildren<LensFlare>().enabled = true;
		
			foreach(LogicElement le in LogicManager.NewHintsList)
			{
				if(le.id == e.hit_obj.name) {
					LogicManager.NewHintsList.Remove(le);
					break;
				}
			}
		}
		if(e.hit_obj.name == "CANDELABUTTON05")
		{
			ColoraCandela(candela4, Color.cyan, light4);	
			e.hit_obj.GetComponentInChildren<LensFlare>().enabled = true;

			foreach(LogicElement le in LogicManager.NewHintsList)
			{
				if(le.id == e.hit_obj.name) {
					LogicManager.NewHintsList.Remove(le);
					break;
				}
			}
		}
		if(e.hit_obj.name == "CANDELABUTTON06")
		{
			ColoraCandela(candela5, Color.cyan, light5);
			e.hit_obj.GetComponentInChildren<LensFlare>().enabled = true;

			foreach(LogicElement le in LogicManager.NewHintsList)
			{
				if(le.id == e.hit_obj.name) {
					LogicManager.NewHintsList.Remove(le);
					break;
				}
			}
		}
		
		if(e.hit_obj.name == "CANDELABUTTON03")
		{
			ColoraCandela(candela6, Color.cyan, light6);
			e.hit_obj.GetComponentInChildren<LensFlare>().enabled = true;

			foreach(LogicElement le in LogicManager.NewHintsList)
			{
				if(le.id == e.hit_obj.name) {
					LogicManager.NewHintsList.Remove(le);
					break;
				}
			}
		}

		// The wrong button resets the whole puzzle, including candles already coloured.
		if(e.hit_obj.name == "CANDELAWRONG")
		{
			ResetCandele();
		}
				
		// Reading material gives a per-renderer instance whose name gains the suffix (Instance),
		// so this matches flames set from a material named FlameBlue. Each candle array needs at
		// least one element, and only its first renderer is checked.
		if(candela1[0].material.name == "FlameBlue (Instance)" && candela2[0].material.name == "FlameBlue (Instance)" 
				&& candela3[0].material.name == "FlameBlue (Instance)" && candela4[0].material.name == "FlameBlue (Instance)" 
					&& candela5[0].material.name == "FlameBlue (Instance)" && candela6[0].material.name == "FlameBlue (Instance)")
		{
				
			light7a.enabled = true;
			light7b.enabled = true;
			
			// Falls back to an empty LE_Trigger when no trigger id equals this object's name.
			LE_Trigger trig = new LE_Trigger();
			foreach(LE_Trigger t in LogicManager.currentAct.currentAmbiente.triggers)
			{
				if(t.id == name)
				{
					trig = t;
					break;
				}
			}
			
			// Button colliders go off before the trigger runs, so the buttons can no longer be hit
			// by clicks.
			foreach(GameObject b in listabbottoni)
			{
				b.collider.enabled = false;
			}
			LOGIC_MANAGER.ExecuteTrigger(trig);
		}
	}
	
	/// <summary>
	/// Ons the enable.
	/// </summary>
	public void OnEnable()
	{
		InputManager.Mouse0DownAttach(OnTrigger_AM_Click);
	}

	/// <summary>
	/// Ons the disable.
	/// </summary>
	public void OnDisable()
	{
		InputManager.Mouse0DownDetach(OnTrigger_AM_Click);
	}
	
	public override void OnGameContinue ()
	{
		// On a continued game the buttons are made unclickable and their hints cleared, without
		// recolouring the candles.
		foreach(GameObject b in listabbottoni)
		{
			b.collider.enabled = false;
		}
		
		RemoveAllHInts();
		
		base.OnGameContinue ();
	}
	
	public void RemoveAllHInts() {
		// Matches are collected first and removed in a second pass, since removing from
		// NewHintsList while enumerating it would throw.
		List<LogicElement> remove = new List<LogicElement>();
		
		foreach(LogicElement le in LogicManager.NewHintsList)
		{
			if(le.id.Contains("CANDELABUTTON"))
				remove.Add(le);
		}
		
		foreach(LogicElement le in remove) 
		{
			if(le.id.Contains("CANDELABUTTON")) {
				LogicManager.NewHintsList.Remove(le);
			}
		}
	}
	
}
