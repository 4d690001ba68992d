/*
 * Assembles a device from six parts, each dragged onto salassatore, with each part's state kept in
 * a LogicManager element named after the part object. Start plays monologue AMOCT04_ML01,
 * registers missing elements, shows a stored part only if it is done, and reports success at once
 * if every part is done. OnDragEnd marks the dropped part done and fades it in. After every drop,
 * it calls VistaRavvicinata_Success with the parent's name once all flags are true.
 */
using UnityEngine;
using Hayate;

public class AMOCT04_VR01 : MonoBehaviour {

	public GameObject salassatore;
	public GameObject ago;
	public GameObject pompa;
	public GameObject manovella;
	public GameObject serbatoio;
	public GameObject tubo;
	public GameObject laccioEmostatico;
	private LogicElement agoLe;
    private LogicElement pompaLe;
    private LogicElement manovellaLe;
    private LogicElement serbatoioLe;
    private LogicElement tuboLe;
    private LogicElement laccioEmostaticoLe;
	
	// Use this for initialization
	void Start () {
		 LogicManager.InstanceLogicManager().UnlockLogic("AMOCT04_ML01");
         LogicManager.currentActiveMonologue = LogicManager.FindLeInLogic("AMOCT04_ML01");
         GameObject.Find("LogicManager").GetComponent<LogicManager>().LoadMonologueNonStatic();
		
		agoLe = LogicManager.FindLeInLogic(ago.name);
        pompaLe = LogicManager.FindLeInLogic(pompa.name);
        manovellaLe = LogicManager.FindLeInLogic(manovella.name);
        serbatoioLe = LogicManager.FindLeInLogic(serbatoio.name);
        tuboLe = LogicManager.FindLeInLogic(tubo.name);
        laccioEmostaticoLe = LogicManager.FindLeInLogic(laccioEmostatico.name);
		// A stored element sets the part's visibility from its done flag; a newly registered one
		// leaves the renderer as it is in the scene.
		if (agoLe == null)
            LogicManager.AddLeInLogic(ago.name, true);
		else
			ago.renderer.enabled = agoLe.done;
        if (pompaLe == null)
            LogicManager.AddLeInLogic(pompa.name, true);
		else
			pompa.renderer.enabled = pompaLe.done;
        if (manovellaLe == null)
            LogicManager.AddLeInLogic(manovella.name, true);
		else
			manovella.renderer.enabled = manovellaLe.done;
        if (serbatoioLe == null)
            LogicManager.AddLeInLogic(serbatoio.name, true);
		else
			serbatoio.renderer.enabled = serbatoioLe.done;
        if (tuboLe == null)
            LogicManager.AddLeInLogic(tubo.name, true);
		else
			tubo.renderer.enabled = tuboLe.done;
        if (laccioEmostaticoLe == null)
            LogicManager.AddLeInLogic(laccioEmostatico.name, true);
		else
			laccioEmostatico.renderer.enabled = laccioEmostaticoLe.done;
		// Looked up again so the fields for elements registered just above are not null for the
		// checks here and in OnDragEnd.
		agoLe = LogicManager.FindLeInLogic(ago.name);
        pompaLe = LogicManager.FindLeInLogic(pompa.name);
        manovellaLe = LogicManager.FindLeInLogic(manovella.name);
        serbatoioLe = LogicManager.FindLeInLogic(serbatoio.name);
        tuboLe = LogicManager.FindLeInLogic(tubo.name);
        laccioEmostaticoLe = LogicManager.FindLeInLogic(laccioEmostatico.name);
        // For example, a return visit with all parts already done plays the sound and reports
        // success right away, without any drop.
        if (agoLe.done && pompaLe.done && manovellaLe.done && serbatoioLe.done && serbatoioLe.done && tuboLe.done && laccioEmostaticoLe.done)
		{
			Ariel.Play("menuWindowOpen_sfx",Ariel.SoundType.SFX,"OneshotSound", false, true);
            LogicManager.VistaRavvicinata_Success(transform.parent.gameObject.name);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Only drags are handled; this component subscribes to no click event.
    /// </summary>
    public void OnEnable()
    {
        Interface.DragComplete += new Interface.DragEvent(OnDragEnd);
    }

    public void OnDisable()
    {
        Interface.DragComplete -= new Interface.DragEvent(OnDragEnd);
    }

    /// <summary>
    /// Each part is matched by its item name and requires the drop to land on salassatore. Separate
    /// ifs keep the flags independent, so the parts can be attached in any order.
    /// </summary>
    void OnDragEnd(DragArgs e)
    {
        if (e.drag_obj.name == "ITEM_SALASSATOREAGO" && InputManager.lastObjHit == salassatore)
        {
            Interface.DragSuccess(e.drag_obj);
            agoLe.done = true;
            // Adds a new FadeObject to the part on each matching drop and fades it in with 1.0.
            ago.AddComponent<FadeObject>().FadeIn(1.0f);
        }
        if (e.drag_obj.name == "ITEM_SALASSATOREPOMPA" && InputManager.lastObjHit == salassatore)
        {
            Interface.DragSuccess(e.drag_obj);
            pompaLe.done = true;
            pompa.AddComponent<FadeObject>().FadeIn(1.0f);
        }
        if (e.drag_obj.name == "ITEM_SALASSATOREMANOVELLA" && InputManager.lastObjHit == salassatore)
        {
            Interface.DragSuccess(e.drag_obj);
            manovellaLe.done = true;
            manovella.AddComponent<FadeObject>().FadeIn(1.0f);
        }
        if (e.drag_obj.name == "ITEM_SALASSATORESERBATOIO" && InputManager.lastObjHit == salassatore)
        {
            Interface.DragSuccess(e.drag_obj);
            serbatoioLe.done = true;
            serbatoio.AddComponent<FadeObject>().FadeIn(1.0f);
        }
        if (e.drag_obj.name == "ITEM_SALASSATORETUBO" && InputManager.lastObjHit == salassatore)
        {
            Interface.DragSuccess(e.drag_obj);
            tuboLe.done = true;
            tubo.AddComponent<FadeObject>().FadeIn(1.0f);
        }
        if (e.drag_obj.name == "ITEM_SALASSATORELACCIOEMOSTATICO" && InputManager.lastObjHit == salassatore)
        {
            Interface.DragSuccess(e.drag_obj);
            laccioEmostaticoLe.done = true;
            laccioEmostatico.AddComponent<FadeObject>().FadeIn(1.0f);
        }
        // The completion check runs after every drop, matched or not, so whichever part comes last
        // triggers the success call.
        if (agoLe.done && pompaLe.done && manovellaLe.done && serbatoioLe.done && serbatoioLe.done && tuboLe.done && laccioEmostaticoLe.done)
        {
			Ariel.Play("menuWindowOpen_sfx",Ariel.SoundType.SFX,"OneshotSound", false, true);
            LogicManager.VistaRavvicinata_Success(transform.parent.gameObject.name);
        }
    }
}
