/*
 * Start unlocks and loads monologue AMOCT01_ML06 each time it runs. Dropping ITEM_MONETA on
 * jukeboxe gives ITEM_NOTE, then OnEndEffects adds a LightTremble component to every object in
 * luci and plays a chord sound, and only then is success reported for the parent object.
 */
using System.Collections.Generic;
using UnityEngine;

public class AMOCT01_VR01 : MonoBehaviour {
	
	public GameObject jukeboxe;
	/// <summary>
	/// Objects that each receive a LightTremble component on a successful drop.
	/// </summary>
	public List<GameObject> luci;
	// Use this for initialization
	void Start () {
		LogicManager.InstanceLogicManager().UnlockLogic("AMOCT01_ML06");
		LogicManager.currentActiveMonologue = LogicManager.FindLeInLogic("AMOCT01_ML06");
		GameObject.Find("LogicManager").GetComponent<LogicManager>().LoadMonologueNonStatic();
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
		if(e.drag_obj.name == "ITEM_MONETA" && InputManager.lastObjHit == jukeboxe)
		{
			Interface.DragSuccess(e.drag_obj);
			LogicManager.InstanceLogicManager().GiveItem("ITEM_NOTE");
			OnEndEffects();
			LogicManager.VistaRavvicinata_Success(transform.parent.gameObject.name);
		}
	}
	
	private void OnEndEffects()
	{
		foreach (GameObject luce in luci)
		{
			luce.AddComponent<LightTremble>();
		}
		Ariel.Play("pianoChord_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
	}
}
