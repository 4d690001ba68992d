/*
 * Start plays monologue AMIND06_ML06 only while it is not done, so entering the close-up again
 * does not repeat it. Dropping ITEM_KNIFE on pannello hides pannello, shows cavo1 and cavo2,
 * enables the AMIND06_TR_CAVOb collider, plays a cut sound and reports success under the parent
 * object's name.
 */
using UnityEngine;

public class AMIND06_VR01 : MonoBehaviour {
	
	public GameObject cavo1;
	public GameObject cavo2;
	public GameObject pannello;
	// Use this for initialization
	void Start () {
		LogicElement monologue = LogicManager.FindLeInLogic("AMIND06_ML06");
		if (!monologue.done)
		{
			LogicManager.InstanceLogicManager().UnlockLogic("AMIND06_ML06");
			LogicManager.currentActiveMonologue = monologue;
			LogicManager.InstanceLogicManager().LoadMonologueNonStatic();			
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void OnEnable()
	{
		Interface.DragComplete += OnDragEnd;	
	}
	public void OnDisable()
	{
		Interface.DragComplete -= OnDragEnd;	
	}

	private void OnDragEnd(DragArgs e)
	{
		if(e.drag_obj.name == "ITEM_KNIFE" && InputManager.lastObjHit == pannello)
		{
			Interface.DragSuccess(e.drag_obj);
			pannello.renderer.enabled = false;
			cavo1.renderer.enabled = true;
			cavo2.renderer.enabled = true;
			GameObject.Find("AMIND06_TR_CAVOb").collider.enabled = true;
			Ariel.Play("cut_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
			LogicManager.VistaRavvicinata_Success(transform.parent.gameObject.name);
		}
	}

}
