/*
 * Drives the guard scene with a timer. While the guard is not smoking, his sprite alternates
 * between idle and idle2 every 3 seconds. Dragging the poisoned cigarettes onto him in the idle
 * frame shows them and records this in logic element sigaretteGuardia; dropping them in the idle2
 * frame plays a monologue instead. At the next idle switch with the cigarettes visible, the guard
 * bends, starts smoking and dialogue ACT04_DL06 begins; later steps follow at 1, 12, 20 and 30
 * seconds.
 */
using UnityEngine;
using Hayate;
using System.Xml.XPath;

public class Trigger_AM_AMIND06_guardia : Trigger_AM 
{
	#region Variables
	public tk2dSprite guardia;
	int idle, idle2, chinato, fuma, morto;
	bool isSmoking, isDead, isSpeaking;
	float _timer;
	public GameObject sigarette;
	LogicElement leSigarette;
	#endregion
	//******************************************************************
	void Start()
    {
        LOGIC_MANAGER = LogicManager.InstanceLogicManager();
		
		// If the element is missing it is created, then looked up again so leSigarette is set in
		// both cases; an existing element restores whether the cigarettes are shown.
		leSigarette = LogicManager.FindLeInLogic("sigaretteGuardia");
		if(leSigarette == null)
		{
			LogicManager.AddLeInLogic("sigaretteGuardia",false,false,null,null);
		}
		else
		{
			sigarette.renderer.enabled = leSigarette.active;
		}
		leSigarette = LogicManager.FindLeInLogic("sigaretteGuardia");
		
		idle = guardia.GetSpriteIdByName("AMIND06_TR_OMARINO_01");
		idle2 = guardia.GetSpriteIdByName("AMIND06_TR_OMARINO_02");
		chinato = guardia.GetSpriteIdByName("AMIND06_TR_OMARINO_03");
		fuma = guardia.GetSpriteIdByName("AMIND06_TR_OMARINO_04");
		morto = guardia.GetSpriteIdByName("AMIND06_TR_OMARINO_05");
		
		_timer = Time.time;
    }
	
	
	void Update()
	{
		// The 3-second alternation runs only before smoking starts; _timer is reset after every
		// switch and in OnEnable.
		if(!isSmoking && _timer+3.0f < Time.time)
		{
			if(guardia.spriteId == idle)
			{
				guardia.spriteId = idle2;
				if(sigarette.renderer.enabled)
				{
					guardia.spriteId = chinato;
					isSmoking = true;
					LogicElement leDialogue = LogicManager.FindLeInLogic("ACT04_DL06");
					if (leDialogue!= null && !leDialogue.done)
					{
						leDialogue.active = true;
						LogicManager.InstanceLogicManager().LoadDialogueNonStatic();
					}					
				}
			}
			else guardia.spriteId = idle;
			// This reset also runs when smoking starts, so the 1, 12, 20 and 30 second checks
			// below count from that moment.
			_timer = Time.time;
		}
		
		if(!isDead && isSmoking)
		{
			if(_timer+1.0f < Time.time)
			{
				sigarette.renderer.enabled = false;
				guardia.spriteId = fuma;
			}
			// isSpeaking lets the dialogue switch from ACT04_DL06 to ACT04_DL07 happen only once.
			if(_timer+12.0f < Time.time && !isSpeaking)
			{
				isSpeaking = true;
				LogicElement leDialogue = LogicManager.FindLeInLogic("ACT04_DL06");
				if (leDialogue!= null)
				{
					leDialogue.done = true;
					leDialogue.active = false;
				}
				leDialogue = LogicManager.FindLeInLogic("ACT04_DL07");
				if (leDialogue!= null && !leDialogue.done)
				{
					Debug.Log("Death dialogue");
					leDialogue.active = true;
					LogicManager.InstanceLogicManager().LoadDialogueNonStatic();
				}
			}
			if(_timer+20.0f < Time.time)
			{
				isDead = true;
				guardia.spriteId = morto;
				Debug.Log("GUARDIA MUORE");
			}
		}
		else if(_timer+30.0f < Time.time && isDead)
		{
			LE_Trigger trigger = new LE_Trigger();
			foreach(LE_Trigger t in LogicManager.currentAct.currentAmbiente.triggers)
			{
				if(t.id == name) {trigger = t; break;}
			}

			LOGIC_MANAGER.ExecuteTrigger(trigger);
		}
	}
	void OnEnable()
	{
		_timer = Time.time;
        Interface.DragComplete += OnDragEnd;
	}
    public void OnDisable()
    {

        Interface.DragComplete -= OnDragEnd;
	    
    }
	public override void OnGameContinue()
    {
         // On continue, the guard is set straight to the dead frame before the base method replays
         // the trigger.
         morto = guardia.GetSpriteIdByName("AMIND06_TR_OMARINO_05");
		 guardia.spriteId = morto;
		 base.OnGameContinue();
	}
    private void OnDragEnd(DragArgs e)
    {
        if (InputManager.lastObjHit == guardia.gameObject && e.drag_obj.name == "ITEM_SIGARETTEAVVELENATE")
        {
			// The outcome of the drop depends on the guard's current frame: idle2 plays monologue
			// AMIND06_ML10 if it is not done, and idle accepts the cigarettes.
			if(guardia.spriteId == this.idle2)
			{
				LogicElement le = LogicManager.FindLeInLogic("AMIND06_ML10");;
				if (!le.done)
				{
					LogicManager.InstanceLogicManager().UnlockLogic("AMIND06_ML10");
					LogicManager.currentActiveMonologue = le;
					LogicManager.InstanceLogicManager().LoadMonologueNonStatic();
				}
			}
			if(guardia.spriteId == this.idle) 
			{
				Debug.Log("SIGARETTE MESSE");
				Interface.DragSuccess(e.drag_obj);
				sigarette.renderer.enabled = true;
				leSigarette.active = true;
			}
		}
    }
}
