/*
 * Drives a close-up in three steps. Start unlocks and loads monologue AMIND02_ML02. A first click
 * on chiaviCollider unlocks AMIND04_HO01 and AMIND02_ML03 and loads the latter. Only after that
 * click does dropping ITEM_CERBOTTANACARICA on massoneCollider swap the three MACELLAIO renderers,
 * play two sounds and report success for the parent object. The click and drag handlers are
 * attached in OnEnable and detached in OnDisable, so they fire only while the component is
 * enabled.
 */
using UnityEngine;

public class AMIND02_VR01 : MonoBehaviour {
	
	public GameObject massoneCollider;
	public GameObject chiaviCollider;
	public GameObject cerbottana;
	
	/// <summary>
	/// Set once by the first chiaviCollider click and never cleared here; the drop on
	/// massoneCollider is ignored until it is true.
	/// </summary>
	private bool chiaviEsaminate = false;
	
	// Use this for initialization
	void Start () {
		LogicManager.InstanceLogicManager().UnlockLogic("AMIND02_ML02");
		LogicManager.currentActiveMonologue = LogicManager.FindLeInLogic("AMIND02_ML02");
		GameObject.Find("LogicManager").GetComponent<LogicManager>().LoadMonologueNonStatic();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void OnEnable()
	{
		InputManager.Mouse0DownAttach(OnClick);
		Interface.DragComplete += OnDragEnd;	
	}
	public void OnDisable()
	{
		InputManager.Mouse0DownDetach(OnClick);
		Interface.DragComplete -= OnDragEnd;	
	}
	
	public virtual void OnClick(InputEventArgs e)
	{
		if (!chiaviEsaminate && e.hit_obj == chiaviCollider)
		{
			chiaviEsaminate = true;
			chiaviCollider.collider.enabled = false;
			LogicManager.InstanceLogicManager().UnlockLogic("AMIND04_HO01");
			LogicManager.InstanceLogicManager().UnlockLogic("AMIND02_ML03");
			LogicManager.currentActiveMonologue = LogicManager.FindLeInLogic("AMIND02_ML03");
			GameObject.Find("LogicManager").GetComponent<LogicManager>().LoadMonologueNonStatic();
		}
	}
	
	private void OnDragEnd(DragArgs e)
	{
		if(e.drag_obj.name == "ITEM_CERBOTTANACARICA" && InputManager.lastObjHit == massoneCollider && chiaviEsaminate)
		{
			Interface.DragSuccess(e.drag_obj);
			GameObject.Find("MACELLAIO_BRACCIO").renderer.enabled = false;
			GameObject.Find("MACELLAIO").renderer.enabled = false;
			GameObject.Find("MACELLAIOMorto").renderer.enabled = true;
			Ariel.Play("massoneDie_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
			Ariel.Play("massoneFall_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);			
			LogicManager.VistaRavvicinata_Success(transform.parent.gameObject.name);
		}
	}
}
