/*
 * Lets the player write on a notepad with the pencil item and then tear off the page to get the
 * password item. Start plays monologue AMOCT02_ML06. A pencil drop on the pad sets matitaUsata and
 * fades the writings in. A later click on the pad gives ITEM_PASSWORD, fades both writings out and
 * calls VistaRavvicinata_Success with the parent's name.
 */
using UnityEngine;
using Hayate;

public class AMOCT02_VR01 : MonoBehaviour {

    public GameObject scritte;
    public GameObject scritte2;
    public GameObject bloccoNote;
    /// <summary>
    /// Plain field, not stored in the LogicManager, so each new instance starts with it false and
    /// the pad click does nothing until a pencil drop.
    /// </summary>
    private bool matitaUsata;

	// Use this for initialization
	void Start () 
    {
        LogicManager.InstanceLogicManager().UnlockLogic("AMOCT02_ML06");
        LogicManager.currentActiveMonologue = LogicManager.FindLeInLogic("AMOCT02_ML06");
        GameObject.Find("LogicManager").GetComponent<LogicManager>().LoadMonologueNonStatic();
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void OnEnable()
    {
        Interface.DragComplete += new Interface.DragEvent(OnDragEnd);
        InputManager.Pressed0 += new InputManager.MouseButtonPressed(On_Click);
    }

    public void OnDisable()
    {
        Interface.DragComplete -= new Interface.DragEvent(OnDragEnd);
        InputManager.Pressed0 -= new InputManager.MouseButtonPressed(On_Click);
    }

    void On_Click(InputEventArgs e)
    {
        if (e.hit_obj == bloccoNote && matitaUsata == true)
        {
            LogicManager.InstanceLogicManager().GiveItem("ITEM_PASSWORD");
            Ariel.Play("paperRip_sfx",Ariel.SoundType.SFX,"OneshotSound", false, true);
            scritte.GetComponent<FadeObject>().FadeOut(1.0f, false);
            scritte2.GetComponent<FadeObject>().FadeOut(1.0f, false);
            LogicManager.VistaRavvicinata_Success(transform.parent.gameObject.name);
        }
    }

    /// <summary>
    /// Fades the second writing in while iTween scales it from twice its size on every axis back to
    /// its own scale; both calls are given 1.5.
    /// </summary>
    void EffettoPassword()
    {
		Ariel.Play("loginOk_sfx",Ariel.SoundType.SFX,"OneshotSound", false, true);
		scritte2.GetComponent<FadeObject>().FadeIn(1.5f);
        iTween.ScaleFrom(scritte2, new Vector3(2, 2, 2), 1.5f);
    }

    void OnDragEnd(DragArgs e)
    {
        if (e.drag_obj.name == "ITEM_MATITA" && InputManager.lastObjHit == bloccoNote)
        {
            Interface.DragSuccess(e.drag_obj);
            matitaUsata = true;
            scritte.GetComponent<FadeObject>().FadeIn(1.0f);
			Ariel.Play("draw_sfx",Ariel.SoundType.SFX,"OneshotSound", false, true);
            EffettoPassword();
        }
    }

}
