/*
 * Runs a four-stage close-up puzzle whose progress lives in LogicManager elements named after the
 * four stage objects. Start and OnEnable register any missing elements, hide every stage and show
 * only the first one not yet done. Dropping the password item on the laptop ends stage one and
 * opens stage two after a fade. Clicks on named objects then advance the remaining stages, and the
 * door click calls VistaRavvicinata_Success with the parent's name.
 */
using Hayate;
using UnityEngine;

public class AMOCT01_VR02 : MonoBehaviour
{
    public GameObject portatile;
	private bool movie;
    public GameObject state1;
    public GameObject state2;
    public GameObject state3;
    public GameObject state4;
    private LogicElement state1Le;
    private LogicElement state2Le;
    private LogicElement state3Le;
    private LogicElement state4Le;

    public NoiseEffect noise;
    
    // Use this for initialization
    void Start()
    {
        state1.SetActive(false);
        state2.SetActive(false);
        state3.SetActive(false);
        state4.SetActive(false);
        // Stage progress is keyed by each stage object's name. A null result means no element
        // exists yet, so it is registered and looked up again below; otherwise the field would
        // stay null and the done checks would throw.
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
        // Shows only the first unfinished stage. For example, with stages one and two done and
        // three not, state3 is the only active stage; with all four done, none is shown. Only the
        // stage-one case also plays monologue AMOCT01_ML05.
        if (state1Le.done == false)
        {
            state1.SetActive(true);
            LogicManager.InstanceLogicManager().UnlockLogic("AMOCT01_ML05");
            LogicManager.currentActiveMonologue = LogicManager.FindLeInLogic("AMOCT01_ML05");
            GameObject.Find("LogicManager").GetComponent<LogicManager>().LoadMonologueNonStatic();
        }
        else
            if (state1Le.done == true && state2Le.done == false)
                state2.SetActive(true);
            else
                if (state2Le.done == true && state3Le.done == false)
                    state3.SetActive(true);
                else
                    if (state3Le.done == true && state4Le.done == false)
                        state4.SetActive(true);
        // Once the password has been used, the laptop stops taking hits, matching what OnDragEnd
        // does at the moment of success.
        if(state1Le.done == true)
            portatile.collider.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// In Unity, OnEnable runs before Start on the first activation and again on every re-enable,
    /// so stage visibility is rebuilt here too, without the monologue.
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
            if (state1Le.done == true && state2Le.done == false)
                state2.SetActive(true);
            else
                if (state2Le.done == true && state3Le.done == false)
                    state3.SetActive(true);
                else
                    if (state3Le.done == true && state4Le.done == false)
                        state4.SetActive(true);
    }

    public void OnDisable()
    {
        // A new delegate for the same method and instance still removes the earlier one, because
        // delegate equality compares target and method.
        Interface.DragComplete -= new Interface.DragEvent(OnDragEnd);
        InputManager.Pressed0 -= new InputManager.MouseButtonPressed(On_Click);
    }

    void On_Click(InputEventArgs e)
    {
        // Clicks that hit no object carry a null hit_obj and are ignored.
        if (e.hit_obj == null)
            return;
        // Stages are matched by the hit object's name and gated on the previous stage's done flag,
        // so a click before that stage is finished does nothing.
        if (e.hit_obj.name == "AMOCT01_VR02_STATE02_CAMERA" && state1Le.done)
        {
            state2Le.done = true;
			movie = true;
			state2.SetActive(false);
		    state3.SetActive(true);
			Ariel.Play("computerOk_sfx",Ariel.SoundType.SFX,"OneshotSound", false, true);
        }

        if (e.hit_obj.name == "AMOCT01_VR02_STATE03" && state2Le.done)
        {
            state3Le.done = true;
			LogicManager.InstanceLogicManager().UnlockLogic("AMOCT01_ML04");
            LogicManager.currentActiveMonologue = LogicManager.FindLeInLogic("AMOCT01_ML04");
            GameObject.Find("LogicManager").GetComponent<LogicManager>().LoadMonologueNonStatic();
            state3.SetActive(false);
            state4.SetActive(true);
        }

        // The extra !state4Le.done check means the green tint and the success call happen on the
        // first door click only.
        if (e.hit_obj.name == "AMOCT01_VR02_STATE04_DOOR" && state3Le.done && !state4Le.done)
        {
            state4Le.done = true;
            e.hit_obj.GetComponent<tk2dSprite>().color = Color.green;
            LogicManager.VistaRavvicinata_Success(transform.parent.gameObject.name);
			Ariel.Play("computerOk_sfx",Ariel.SoundType.SFX,"OneshotSound", false, true);
        }
    }

    void OnDragEnd(DragArgs e)
    {
        if (state1.activeInHierarchy == false)
            return;
        // The drop counts only while stage one is shown and when the last object hit by input is
        // the laptop itself.
        if (e.drag_obj.name == "ITEM_PASSWORD" && InputManager.lastObjHit == portatile)
        {
            Interface.DragSuccess(e.drag_obj);
            state1Le.done = true;
            Ariel.Play("keyboard_sfx",Ariel.SoundType.SFX,"OneshotSound", false, true);
            state1.GetComponent<FadeObject>().FadeOut(0.5f, true);
            // The delay matches the 0.5 passed to FadeOut, so stage one fades before OnDragSuccess
            // swaps it for stage two.
            Invoke("OnDragSuccess", 0.5f);
            portatile.collider.enabled = false;
        }
    }

    /// <summary>
    /// Runs through Invoke after the fade; it plays the start sound and hands over from stage one
    /// to stage two.
    /// </summary>
    void OnDragSuccess()
    {
		Ariel.Play("computerStart_sfx",Ariel.SoundType.SFX,"OneshotSound", false, true);

	    state1.SetActive(false);
        state2.SetActive(true);
    }
}
