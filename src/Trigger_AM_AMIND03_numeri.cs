/*
 * Runs a click-order puzzle. Clicking numero1 through numero5 in order advances victoryCounter
 * with an "open" sound, and any wrong click resets it with a "cancel" sound. After five correct
 * clicks, the number colliders are disabled, logic element AMIND04_VR01 is deactivated and this
 * object's LE_Trigger is executed. Execute only reports completion and disables the script.
 */
using UnityEngine;
using Hayate;
public class Trigger_AM_AMIND03_numeri : Trigger_AM 
{
	#region Variabili
	public GameObject numero1;
	public GameObject numero2;
	public GameObject numero3;
	public GameObject numero4;
	public GameObject numero5;
    public GameObject numero6;
	/// <summary>
	/// Number of correct clicks in a row, from 0 to 5.
	/// </summary>
	int victoryCounter = 0;
	#endregion
	//******************************************************************
	void Start()
    {
        LOGIC_MANAGER = LogicManager.InstanceLogicManager();
    }

	 void Update()
    {
    }

    public override void Execute()
    {
        LOGIC_MANAGER.Trigger_AM_Done();
        enabled = false;
    }
    //******************************************************************
	public virtual void OnTrigger_AM_Click(InputEventArgs e)
	{
		if(e.hit_obj == null) return;
        if (e.hit_obj == numero1)
		{ 
			// The post-increment compares the old value before adding one. At 0, clicking numero1
			// matches and leaves 1; clicking numero3 next compares 1 with 2, fails, and resets to
			// 0.
			if(victoryCounter++ == 0)
            { 
				Ariel.Play("menuWindowOpen_sfx",Ariel.SoundType.SFX,"OneshotSound", false,true );
			}
			else
			{
				victoryCounter = 0;
				Ariel.Play("menuWindowCancel_sfx",Ariel.SoundType.SFX,"OneshotSound", false,true );
			}
		}
        if (e.hit_obj == numero2)
		{ 
			if(victoryCounter++ == 1)
            { 
				Ariel.Play("menuWindowOpen_sfx",Ariel.SoundType.SFX,"OneshotSound", false,true );
			}
			else
			{
				victoryCounter = 0;
				Ariel.Play("menuWindowCancel_sfx",Ariel.SoundType.SFX,"OneshotSound", false,true );
			}
		} 
        if (e.hit_obj == numero3)
		{ 
			if(victoryCounter++ == 2)
            { 
				Ariel.Play("menuWindowOpen_sfx",Ariel.SoundType.SFX,"OneshotSound", false,true );
			}
			else
			{
				victoryCounter = 0;
				Ariel.Play("menuWindowCancel_sfx",Ariel.SoundType.SFX,"OneshotSound", false,true );
			}
		} 
        if (e.hit_obj == numero4)
		{ 
			if(victoryCounter++ == 3)
            { 
				Ariel.Play("menuWindowOpen_sfx",Ariel.SoundType.SFX,"OneshotSound", false,true );
			}
			else
			{
				victoryCounter = 0;
				Ariel.Play("menuWindowCancel_sfx",Ariel.SoundType.SFX,"OneshotSound", false,true );
			}
		} 
        if (e.hit_obj == numero5)
		{ 
			if(victoryCounter++ == 4)
            { 
				Ariel.Play("menuWindowOpen_sfx",Ariel.SoundType.SFX,"OneshotSound", false,true );
			}
			else
			{
				victoryCounter = 0;
				Ariel.Play("menuWindowCancel_sfx",Ariel.SoundType.SFX,"OneshotSound", false,true );
			}
		} 
		
		// Reached only after numero1 to numero5 were clicked in order without a wrong click.
		if(victoryCounter == 5)   
        {
            //Disattivo i colliders dei numeri
            numero1.collider.enabled = false;
            numero2.collider.enabled = false;
            numero3.collider.enabled = false;
            numero4.collider.enabled = false;
            numero5.collider.enabled = false;

            //Setto a false il Video Monologo d'antan
            LogicManager.FindLeInLogic("AMIND04_VR01").active = false;
            LE_Trigger trigger = new LE_Trigger();
            foreach (LE_Trigger t in LogicManager.currentAct.currentAmbiente.triggers)
            {
                if (t.id == name) { trigger = t; break; }
            }

            LOGIC_MANAGER.ExecuteTrigger(trigger);
        }
	} 
	
	public void OnEnable()
	{
        InputManager.Mouse0DownAttach(OnTrigger_AM_Click);
	}

    public void OnDisable()
    {
        InputManager.Mouse0DownDetach(OnTrigger_AM_Click);
    }

    public override void OnGameContinue()
    {
        
        // On continue the puzzle is put into its solved state before the base method replays the
        // trigger.
        numero1.collider.enabled = false;
        numero2.collider.enabled = false;
        numero3.collider.enabled = false;
        numero4.collider.enabled = false;
        numero5.collider.enabled = false;
        //Setto a false il Video Monologo d'antan
        LogicManager.FindLeInLogic("AMIND04_VR01").active = false;
       
        base.OnGameContinue();
    }
	
}
