/*
 * Runs a four-stage close-up puzzle whose progress is kept in LogicManager elements named after
 * the stage objects. Start plays monologue AMOCT02_ML03 unless it is already done. Start and
 * OnEnable register missing elements and show only the first unfinished stage. Dropping the water
 * bucket, the dog eye and the tattoos on stages one to three advances one stage each, with the
 * first two drops also playing monologues. A click on stage four then hides GemmaSerpente and
 * calls VistaRavvicinata_Success.
 */
using Hayate;
using UnityEngine;

public class AMOCT02_VR02 : MonoBehaviour {
    public GameObject state1;
    public GameObject state2;
    public GameObject state3;
    public GameObject state4;
    private LogicElement state1Le;
    private LogicElement state2Le;
    private LogicElement state3Le;
    private LogicElement state4Le;

	// Use this for initialization
	void Start () {
		// Expects the AMOCT02_ML03 element to exist already, since done is read straight from the
		// lookup result.
		if(LogicManager.FindLeInLogic("AMOCT02_ML03").done == false)
		{
	        LogicManager.InstanceLogicManager().UnlockLogic("AMOCT02_ML03");
            LogicManager.currentActiveMonologue = LogicManager.FindLeInLogic("AMOCT02_ML03");
            GameObject.Find("LogicManager").GetComponent<LogicManager>().LoadMonologueNonStatic();
		}			
	    state1.SetActive(false);
		state2.SetActive(false);
		state3.SetActive(false);
		state4.SetActive(false);		
        // A missing element is registered and then looked up again below, so the four fields are
        // not left null when their done flags are read.
        state1Le = LogicManager.FindLeInLogic(state1.name);
        state2Le = LogicManager.FindLeInLogic(state2.name);
        state3Le = LogicManager.FindLeInLogic(state3.name);
        state4Le = LogicManager.FindLeInLogic(state4.name);
        if (state1Le == null)
            LogicManager.AddLeInLogic(state1.name, true);
        if (state2Le == null)
            LogicManager.AddLeInLogic(state2.name, true);
        if (state3Le == null)
            LogicManager.AddLeInLogic(state3.name, true);
        if (state4Le == null)
            LogicManager.AddLeInLogic(state4.name, true);
        state1Le = LogicManager.FindLeInLogic(state1.name);
        state2Le = LogicManager.FindLeInLogic(state2.name);
        state3Le = LogicManager.FindLeInLogic(state3.name);
        state4Le = LogicManager.FindLeInLogic(state4.name);
        
        // Picks the first stage whose flag is false. For example, with stages one to three done
        // and four not, state4 is shown; with all four done, nothing is shown.
        if (state1Le.done == false)
        {
            state1.SetActive(true);
        }
        else
            if (state2Le.done == false)
                state2.SetActive(true);
            else
                if (state3Le.done == false)
                    state3.SetActive(true);
                else
                    if (state4Le.done == false)
                        state4.SetActive(true);
	}	
	// Update is called once per frame
	void Update () {	
	}

    /// <summary>
    /// Repeats Start's stage selection each time the component is enabled, which in Unity also
    /// happens before the first Start; it plays no monologue.
    /// </summary>
    public void OnEnable()
    {
		Interface.DragComplete += new Interface.DragEvent(OnDragEnd);
        InputManager.Pressed0 += new InputManager.MouseButtonPressed(On_Click);
		state1.SetActive(false);
		state2.SetActive(false);
		state3.SetActive(false);
		state4.SetActive(false);		
        state1Le = LogicManager.FindLeInLogic(state1.name);
        state2Le = LogicManager.FindLeInLogic(state2.name);
        state3Le = LogicManager.FindLeInLogic(state3.name);
        state4Le = LogicManager.FindLeInLogic(state4.name);
        if (state1Le == null)
            LogicManager.AddLeInLogic(state1.name, true);
        if (state2Le == null)
            LogicManager.AddLeInLogic(state2.name, true);
        if (state3Le == null)
            LogicManager.AddLeInLogic(state3.name, true);
        if (state4Le == null)
            LogicManager.AddLeInLogic(state4.name, true);
        state1Le = LogicManager.FindLeInLogic(state1.name);
        state2Le = LogicManager.FindLeInLogic(state2.name);
        state3Le = LogicManager.FindLeInLogic(state3.name);
        state4Le = LogicManager.FindLeInLogic(state4.name);
        if (state1Le.done == false)
        {
            state1.SetActive(true);
        }
		else
			if (state2Le.done == false)
				state2.SetActive(true);
			else
				if (state3Le.done == false)
					state3.SetActive(true);
				else
					if(state4Le.done == false)
						state4.SetActive(true);
	}
	
    public void OnDisable()
    {
        // Removing a freshly built delegate works because delegates with the same method and
        // target compare equal.
        Interface.DragComplete -= new Interface.DragEvent(OnDragEnd);
        InputManager.Pressed0 -= new InputManager.MouseButtonPressed(On_Click);
    }
    void On_Click(InputEventArgs e)
    {
        // state4 is clickable only after the tattoos stage is done, and succeeds once.
        if (state3Le.done && !state4Le.done && e.hit_obj == state4)
        {
            state4Le.done = true;
            // GameObject.Find looks the object up by name at click time; it must exist in the
            // scene or the renderer access throws.
            GameObject.Find("GemmaSerpente").renderer.enabled = false;
            LogicManager.VistaRavvicinata_Success(transform.parent.gameObject.name);
        }
    }
    void OnDragEnd(DragArgs e)
    {
        // Each drop counts only when the dragged item's name matches and the last object hit by
        // input is the stage that takes that item.
        if (e.drag_obj.name == "ITEM_SECCHIOACQUA" && InputManager.lastObjHit == state1)
        {
            Interface.DragSuccess(e.drag_obj);
            state1Le.done = true;
            LogicManager.AddLeInLogic(state2.name, true);
            state1.SetActive(false);
            state2.SetActive(true);
			Ariel.Play("fireExtinguish_sfx",Ariel.SoundType.SFX,"OneshotSound", false, true);	
			// The fire trigger element is switched active only while it is not yet done.
			LogicElement fire = LogicManager.FindLeInLogic("AMOCT02_TR_FIRE");
			if(fire.done == false)
				LogicManager.FindLeInLogic("AMOCT02_TR_FIRE").active = true;
			// Unlocks AMOCT02_ML04, makes it the current monologue and then asks the scene's
			// LogicManager object to load it.
			LogicManager.InstanceLogicManager().UnlockLogic("AMOCT02_ML04");
            LogicManager.currentActiveMonologue = LogicManager.FindLeInLogic("AMOCT02_ML04");
            GameObject.Find("LogicManager").GetComponent<LogicManager>().LoadMonologueNonStatic();
        }
        // This check is separate from the bucket check above, while the tattoos check below is its
        // else branch. The three item names differ, so at most one branch runs per drop.
        if (e.drag_obj.name == "ITEM_DOGEYE" && InputManager.lastObjHit == state2)
        {
            Interface.DragSuccess(e.drag_obj);
            state2Le.done = true;
            LogicManager.AddLeInLogic(state3.name, true);
			state2.SetActive(false);
			state3.SetActive(true);
			Ariel.Play("triggerStoneMove01_sfx",Ariel.SoundType.SFX,"OneshotSound", false, true);	
			LogicManager.InstanceLogicManager().UnlockLogic("AMOCT02_ML05");
            LogicManager.currentActiveMonologue = LogicManager.FindLeInLogic("AMOCT02_ML05");
            GameObject.Find("LogicManager").GetComponent<LogicManager>().LoadMonologueNonStatic();
        }
        else if (e.drag_obj.name == "ITEM_TATUAGGI" && InputManager.lastObjHit == state3)
        {
            Interface.DragSuccess(e.drag_obj);
			Ariel.Play("vaultDoor_sfx",Ariel.SoundType.SFX,"OneshotSound", false, true);	
            state3Le.done = true;
            LogicManager.AddLeInLogic(state4.name, true);
            state3.SetActive(false);
            state4.SetActive(true);
        }

        
    }
}
