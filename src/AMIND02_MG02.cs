/*
 * Runs a prisoner minigame in two steps, kept across a scene reload by a logic element. The first
 * click on the prisoner plays a hand-over animation, marks the element done and activates the
 * AMIND02_TRREVOLVER element. After that, dropping ITEM_REVOLVER on the prisoner completes the
 * minigame and enables the AMIND02_MG03 collider. Start reads the element back, so a returning
 * player already sees the item and can drop it straight away. Update waits for the hand-over clip
 * to end, then returns to idle and fades in the item collider. Input handlers are attached in
 * OnEnable and removed in OnDisable.
 */
using UnityEngine;

public class AMIND02_MG02 : MonoBehaviour {

	public GameObject prigioniero_collider;
	public GameObject prigioniero_anim;
	public GameObject item_collider;
	public GameObject item_am_collider;
	
	public AnimationClip ptigioniero_idle;
	public AnimationClip prigioniero_give;
	
	private bool waitForObject = false;

	private bool isAnimating = false;
	private LogicElement AMIND02_MG02_waitForObj;

	// Use this for initialization
	void Start () {
		InputManager.currentLayer.value = LayerMask.NameToLayer("MG");
		
		AMIND02_MG02_waitForObj = LogicManager.FindLeInLogic("AMIND02_MG02_waitForObj");
		if(AMIND02_MG02_waitForObj == null)
		{
			LogicManager.AddLeInLogic("AMIND02_MG02_waitForObj", true, false, null, null);
		}
		// Looked up again after creating it, so the field holds the stored element whatever
		// AddLeInLogic returns.
		AMIND02_MG02_waitForObj = LogicManager.FindLeInLogic("AMIND02_MG02_waitForObj");
		
		if(AMIND02_MG02_waitForObj.done == true)
		{
			item_collider.renderer.enabled = true;
			waitForObject = true;
		}
		
		if(LogicManager.InstanceLogicManager().FindItemIninventory("ITEM_REVOLVER"))
		{
			GameObject.Find("MinigameWindow").GetComponent<MinigameWindow>().EnableSkipButton();
		}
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
	
	// Update is called once per frame
	void Update () {
		if(isAnimating)
		{
			if(prigioniero_anim.animation.isPlaying == false)
			{
				isAnimating = false;
				prigioniero_anim.animation.Play ("PRIGIONIERO_idle_anim");
				item_collider.GetComponent<FadeObject>().FadeIn(1.0f);
			}
		}
	}
	
	public virtual void OnClick (InputEventArgs e)
	{
	    if(e.hit_obj == prigioniero_collider)
		{
			if(waitForObject == false)
			{
				waitForObject = true;
				AMIND02_MG02_waitForObj.done = true;
				
				LogicManager.FindLeInLogic("AMIND02_TRREVOLVER").active = true;
				
				isAnimating = true;
				prigioniero_anim.animation.Play ("PRIGIONIERO_consegnaoggetto_anim");
			}
		}
	}
	
	private void OnDragEnd( DragArgs e )
	{
		// The drop counts only if the prisoner collider was the last object the input manager hit.
		if(InputManager.lastObjHit == prigioniero_collider)
		{
			if(e.drag_obj.name == "ITEM_REVOLVER")
			{
				if(waitForObject == true)
				{
					Interface.DragSuccess(e.drag_obj);
					GameObject.Find("AMIND02_MG03").collider.enabled = true;
					
					LogicManager.MinigameSuccess();
				}
			}
		}
	}
}
