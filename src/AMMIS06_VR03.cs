/*
 * Runs a two-step close-up. Dropping ITEM_CACCIAVITE on trigger1 sets pc_aperto, enables the HDD
 * collider, fades trigger2 in and trigger1 out, and disables trigger1's collider. Only after that
 * does a press on HDD give ITEM_HDD, hide HDD, report success and enable the AMMIS06_MG01
 * collider.
 */
using UnityEngine;

public class AMMIS06_VR03 : MonoBehaviour {
	
	public GameObject trigger1;
	public GameObject trigger2;
	public GameObject HDD;
	
	private bool pc_aperto = false;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void OnEnable()
	{
		Interface.DragComplete += OnDragEnd;
		// Clicks arrive here through the Pressed0 event, not through Mouse0DownAttach.
		InputManager.Pressed0 += On_Click;
	}
	public void OnDisable()
	{
		Interface.DragComplete -= OnDragEnd;
		InputManager.Pressed0 -= On_Click;
	}
	
	private void On_Click(InputEventArgs e)
	{
		if (e.hit_obj == HDD && pc_aperto)
		{
			LogicManager.InstanceLogicManager().GiveItem("ITEM_HDD");
			HDD.renderer.enabled = false;
			HDD.collider.enabled = false;
			LogicManager.VistaRavvicinata_Success(transform.parent.gameObject.name);
			GameObject.Find("AMMIS06_MG01").collider.enabled = true;
		}
	}
	
	private void OnDragEnd(DragArgs e)
	{
		if(e.drag_obj.name == "ITEM_CACCIAVITE" && InputManager.lastObjHit == trigger1) 
		{
			Interface.DragSuccess(e.drag_obj);
			pc_aperto = true;
			HDD.collider.enabled = true;
			trigger2.AddComponent<FadeObject>().FadeIn(1f);
			trigger1.AddComponent<FadeObject>().FadeOut(1f, false);
			trigger1.collider.enabled = false;
		}
	}

}
