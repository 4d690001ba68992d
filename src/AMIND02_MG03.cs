/*
 * Runs the same two-step prisoner flow as the revolver minigame, kept in its own
 * AMIND02_MG03_waitForObj logic element. The first click on the prisoner plays the hand-over
 * animation and marks the element done. Afterwards, dropping ITEM_POZIONEPRIGIONIERO on the
 * prisoner completes the minigame. Unlike the revolver flow, the click activates no other element
 * and success enables no further collider. Start restores the waiting state and offers the skip
 * button if the potion is already in the inventory.
 */
using UnityEngine;

public class AMIND02_MG03 : MonoBehaviour {

	public GameObject prigioniero_collider;
	public GameObject prigioniero_anim;
	public GameObject item_collider;
	public GameObject item_am_collider;
	
	public AnimationClip ptigioniero_idle;
	public AnimationClip prigioniero_give;
	
	private bool waitForObject = false;
	
	private bool isAnimating = false;
	private LogicElement AMIND02_MG03_waitForObj;
	
	// Use this for initialization
	void Start () {
		InputManager.currentLayer.value = LayerMask.NameToLayer("MG");
		
		AMIND02_MG03_waitForObj = LogicManager.FindLeInLogic("AMIND02_MG03_waitForObj");
		if(AMIND02_MG03_waitForObj == null)
		{
			LogicManager.AddLeInLogic("AMIND02_MG03_waitForObj", true, false, null, null);
		}
		AMIND02_MG03_waitForObj = LogicManager.FindLeInLogic("AMIND02_MG03_waitForObj");
		
		if(AMIND02_MG03_waitForObj.done == true)
		{
			item_collider.renderer.enabled = true;
			waitForObject = true;
		}
		
		if(LogicManager.InstanceLogicManager().FindItemIninventory("ITEM_POZIONEPRIGIONIERO"))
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
	void Update () 
	{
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
			// waitForObject makes the first click the only one that plays the hand-over, and it is
			// also the condition OnDragEnd needs before it accepts the potion.
			if(waitForObject == false)
			{
				waitForObject = true;
				AMIND02_MG03_waitForObj.done = true;
				
				prigioniero_anim.animation.Play ("PRIGIONIERO_consegnaoggetto_anim");
				isAnimating = true;
			}
		}
	}
	
	private void OnDragEnd( DragArgs e )
	{
		if(InputManager.lastObjHit == prigioniero_collider)
		{
			if(e.drag_obj.name == "ITEM_POZIONEPRIGIONIERO")
			{
				if(waitForObject == true)
				{
					Interface.DragSuccess(e.drag_obj);
					LogicManager.MinigameSuccess();
				}
			}
		}
	}
}
