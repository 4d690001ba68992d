/*
 * Keeps five logic elements in the shared LogicManager, each marked done when one specific item is
 * dragged onto the `gemme` object, and shows the matching renderers. Start and OnEnable both look
 * up the elements named after state1 to state5 and create any that are missing. They then fetch
 * them again and turn on renderers for those already done. The monitor is also shown if element
 * "AMOCT10_TR01" is done. OnEnable subscribes OnDragEnd to Interface.DragComplete and OnDisable
 * removes it. Drops are ignored until the monitor element is done. When all five are done,
 * pentacolo is shown and LogicManager.VistaRavvicinata_Success receives the parent object's name.
 */
using UnityEngine;

public class AMOCT10_VR01 : MonoBehaviour
{
    /// <summary>
    /// Each object's name is the key of its logic element, and its renderer is turned on once that
    /// element is done.
    /// </summary>
    public GameObject state1;
    public GameObject state2;
    public GameObject state3;
    public GameObject state4;
    public GameObject state5;

    /// <summary>
    /// Drop target: a drag counts only when InputManager.lastObjHit is this exact object.
    /// </summary>
    public GameObject gemme;
    /// <summary>
    /// Shown when "AMOCT10_TR01" is done; that same element gates every drop in OnDragEnd.
    /// </summary>
    public GameObject monitor;
    /// <summary>
    /// Shown once all five state elements are done.
    /// </summary>
    public GameObject pentacolo;

    LogicElement state1Le;
    LogicElement state2Le;
    LogicElement state3Le;
    LogicElement state4Le;
    LogicElement state5Le;
    LogicElement monitorLe;

    /// <summary>
    /// On first activation Unity calls this after OnEnable, so the lookup repeats. Unlike OnEnable,
    /// it also shows the AMOCT10_TR04gem objects for done states.
    /// </summary>
    void Start()
    {
        // Get the our logic element
        state1Le = LogicManager.FindLeInLogic(state1.name);
        state2Le = LogicManager.FindLeInLogic(state2.name);
        state3Le = LogicManager.FindLeInLogic(state3.name);
        state4Le = LogicManager.FindLeInLogic(state4.name);
        state5Le = LogicManager.FindLeInLogic(state5.name);
        monitorLe = LogicManager.FindLeInLogic("AMOCT10_TR01");

        // If the logic element doesn't exist
        if (state1Le == null)
        {
            // Add the element
            LogicManager.AddLeInLogic(state1.name, true, false);
        }

        // Only missing elements are added, so an existing element keeps its done flag.
        if (state2Le == null)
        {
            // Add the element
            LogicManager.AddLeInLogic(state2.name, true, false);
        }

        if (state3Le == null)
        {
            // Add the element
            LogicManager.AddLeInLogic(state3.name, true, false);
        }

        if (state4Le == null)
        {
            // Add the element
            LogicManager.AddLeInLogic(state4.name, true, false);
        }

        if (state5Le == null)
        {
            // Add the element
            LogicManager.AddLeInLogic(state5.name, true, false);
        }


        // Take the logic elements from the logic
        state1Le = LogicManager.FindLeInLogic(state1.name);
        // The add calls keep no result, so this second lookup is what fills the fields for newly
        // added elements; without it the .done checks below would hit null.
        state2Le = LogicManager.FindLeInLogic(state2.name);
        state3Le = LogicManager.FindLeInLogic(state3.name);
        state4Le = LogicManager.FindLeInLogic(state4.name);
        state5Le = LogicManager.FindLeInLogic(state5.name);

        // Sync with the logic 
        if (state1Le.done)
        {
            state1.renderer.enabled = true;
            // GameObject.Find returns null when no active object has this name, so the object must
            // exist and be active here.
            GameObject.Find("AMOCT10_TR04gem1").renderer.enabled = true;
        }

        if (state2Le.done)
        {
            state2.renderer.enabled = true;
            GameObject.Find("AMOCT10_TR04gem2").renderer.enabled = true;
        }

        if (state3Le.done)
        {
            state3.renderer.enabled = true;
            GameObject.Find("AMOCT10_TR04gem3").renderer.enabled = true;
        }

        if (state4Le.done)
        {
            state4.renderer.enabled = true;
            GameObject.Find("AMOCT10_TR04gem4").renderer.enabled = true;
        }

        if (state5Le.done)
        {
            state5.renderer.enabled = true;
            GameObject.Find("AMOCT10_TR04gem5").renderer.enabled = true;
        }

        // Renderers are only turned on, never off, so anything not done keeps the visibility set
        // in the scene.
        if (monitorLe.done)
        {
            monitor.renderer.enabled = true;
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// Runs on every enable, before Start the first time. It repeats the lookup and the sync of the
    /// state and monitor renderers only.
    /// </summary>
    public void OnEnable()
    {
        // Paired with the removal in OnDisable, so the handler is not called while disabled and is
        // not added twice over repeated enable cycles.
        Interface.DragComplete += OnDragEnd;

        //LOGIC
        state1Le = LogicManager.FindLeInLogic(state1.name);
        state2Le = LogicManager.FindLeInLogic(state2.name);
        state3Le = LogicManager.FindLeInLogic(state3.name);
        state4Le = LogicManager.FindLeInLogic(state4.name);
        state5Le = LogicManager.FindLeInLogic(state5.name);
        monitorLe = LogicManager.FindLeInLogic("AMOCT10_TR01");

        if (state1Le == null)
        {
            // Add the element
            LogicManager.AddLeInLogic(state1.name, true, false);
        }

        if (state2Le == null)
        {
            // Add the element
            LogicManager.AddLeInLogic(state2.name, true, false);
        }

        if (state3Le == null)
        {
            // Add the element
            LogicManager.AddLeInLogic(state3.name, true, false);
        }

        if (state4Le == null)
        {
            // Add the element
            LogicManager.AddLeInLogic(state4.name, true, false);
        }

        if (state5Le == null)
        {
            // Add the element
            LogicManager.AddLeInLogic(state5.name, true, false);
        }


        // Take the logic elements from the logic
        state1Le = LogicManager.FindLeInLogic(state1.name);
        state2Le = LogicManager.FindLeInLogic(state2.name);
        state3Le = LogicManager.FindLeInLogic(state3.name);
        state4Le = LogicManager.FindLeInLogic(state4.name);
        state5Le = LogicManager.FindLeInLogic(state5.name);

        // Sync with the logic 
        if (state1Le.done)
        {
            state1.renderer.enabled = true;
        }

        if (state2Le.done)
        {
            state2.renderer.enabled = true;
        }

        if (state3Le.done)
        {
            state3.renderer.enabled = true;
        }

        if (state4Le.done)
        {
            state4.renderer.enabled = true;
        }

        if (state5Le.done)
        {
            state5.renderer.enabled = true;
        }

        if (monitorLe.done)
        {
            monitor.renderer.enabled = true;
        }
    }


    public void OnDisable()
    {
        Interface.DragComplete -= OnDragEnd;
    }

    void On_Click(InputEventArgs e)
    {
    }

    /// <summary>
    /// Matches the dragged item's name to one state, accepts the drop, marks and shows that state,
    /// then checks whether all five are done.
    /// </summary>
    void OnDragEnd(DragArgs e)
    {
        // Before the monitor element is done, every drop is ignored, including the final
        // completion check.
        if (!monitorLe.done)
            return;

        // At most one branch runs per drag. For example, "ITEM_GEMMAGOCCIA" dropped on gemme sets
        // state3 done and shows state3 and AMOCT10_TR04gem3. Any other name or target changes
        // nothing here.
        if (e.drag_obj.name == "ITEM_GEMMAQUADRATA" && InputManager.lastObjHit == gemme)
        {
            // The dragged object is passed to Interface.DragSuccess before the state is marked
            // done.
            Interface.DragSuccess(e.drag_obj);
            state1Le.done = true;

            state1.renderer.enabled = true;

            Ariel.Play("triggerEettric02_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);

            GameObject.Find("AMOCT10_TR04gem1").renderer.enabled = true;
        }
        else if (e.drag_obj.name == "ITEM_GEMMAPENTAGONALE" && InputManager.lastObjHit == gemme)
        {
            Interface.DragSuccess(e.drag_obj);
            state2Le.done = true;

            state2.renderer.enabled = true;

            Ariel.Play("triggerEettric02_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);

            GameObject.Find("AMOCT10_TR04gem2").renderer.enabled = true;
        }
        else if (e.drag_obj.name == "ITEM_GEMMAGOCCIA" && InputManager.lastObjHit == gemme)
        {
            Interface.DragSuccess(e.drag_obj);
            state3Le.done = true;

            state3.renderer.enabled = true;
            Ariel.Play("triggerEettric02_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);

            GameObject.Find("AMOCT10_TR04gem3").renderer.enabled = true;
        }
        else if (e.drag_obj.name == "ITEM_GEMMATONDA" && InputManager.lastObjHit == gemme)
        {
            Interface.DragSuccess(e.drag_obj);
            state4Le.done = true;

            state4.renderer.enabled = true;
            Ariel.Play("triggerEettric02_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
            GameObject.Find("AMOCT10_TR04gem4").renderer.enabled = true;
        }
        else if (e.drag_obj.name == "ITEM_GEMMAPIRAMIDALE" && InputManager.lastObjHit == gemme)
        {
            Interface.DragSuccess(e.drag_obj);
            state5Le.done = true;

            state5.renderer.enabled = true;
            Ariel.Play("triggerEettric02_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
            GameObject.Find("AMOCT10_TR04gem5").renderer.enabled = true;
        }

        // This check runs after every drag that passes the gate, matched or not. After completion,
        // any later drag repeats the display, sound and success call.
        if (state1Le.done && state2Le.done && state3Le.done && state4Le.done && state5Le.done)
        {
            pentacolo.renderer.enabled = true;
            Ariel.Play("triggerElettric06_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);

            // Uses the parent's name, so this object must have a parent transform.
            LogicManager.VistaRavvicinata_Success(gameObject.transform.parent.gameObject.name);
        }
    }
}
