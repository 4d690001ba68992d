/*
 * Runs a scene where clicking the character once starts a hand-over animation, after which the
 * scene waits for ITEM_CASACCA to be dragged onto it. The wait is stored in the logic element
 * AMIND02_MG01_waitForObj, so reopening the minigame resumes in the waiting state. The drop
 * completes the minigame.
 */
using UnityEngine;

public class AMIND02_MG01 : MonoBehaviour {

	public GameObject prigioniero_collider;
	public GameObject prigioniero_anim;
	
	public GameObject item_collider;
	public GameObject item_am_collider;
	
	public AnimationClip ptigioniero_idle;
	public AnimationClip prigioniero_give;
	
	bool waitForObject = false;
	bool isAnimating = false;
	LogicElement AMIND02_MG01_waitForObj;
	
	// Use this for initialization
	void Start () 
	{
		InputManager.currentLayer.value = LayerMask.NameToLayer("MG");
		AMIND02_MG01_waitForObj = LogicManager.FindLeInLogic("AMIND02_MG01_waitForObj");
		if(AMIND02_MG01_waitForObj == null)
		{
			// The element is created only when missing and then looked up again, since the first
			// lookup returned null.
			LogicManager.AddLeInLogic("AMIND02_MG01_waitForObj", true, false, null, null);
		}
		AMIND02_MG01_waitForObj = LogicManager.FindLeInLogic("AMIND02_MG01_waitForObj");
		if(AMIND02_MG01_waitForObj.done)
		{
			item_collider.renderer.enabled = true;
			waitForObject = true;
		}
		if(LogicManager.InstanceLogicManager().FindItemIninventory("ITEM_CASACCA"))
		{
			GameObject.Find("MinigameWindow").GetComponent<MinigameWindow>().EnableSkipButton();
		}
	}
	public void OnEnable()
	{
		InputManager.Mouse0DownAttach(OnClick);
		Interface.DragComplete+=OnDragEnd;
	}
	public void OnDisable()
	{
		InputManager.Mouse0DownDetach(OnClick);
		Interface.DragComplete-=OnDragEnd;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Runs once the hand-over animation stops: it unlocks and loads the monologue, returns the
		// character to idle and fades the item in.
		if(isAnimating && !prigioniero_anim.animation.isPlaying)
		{
			isAnimating = false;
			LogicManager.InstanceLogicManager().UnlockLogic("AMIND02_ML05");
			LogicManager.currentActiveMonologue = LogicManager.FindLeInLogic("AMIND02_ML05");
			GameObject.Find("LogicManager").GetComponent<LogicManager>().LoadMonologueNonStatic();
			prigioniero_anim.animation.Play("PRIGIONIERO_idle_anim");
			item_collider.GetComponent<FadeObject>().FadeIn(1f);
		}
	}

	public virtual void OnClick(InputEventArgs e)
	{
		// Runs only before waiting has started, so the animation plays once per saved state.
		if(e.hit_obj == prigioniero_collider && !waitForObject)
		{
			waitForObject = true;
			AMIND02_MG01_waitForObj.done = true;
			LogicManager.FindLeInLogic("AMIND02_TRCASACCA").active= true;
			prigioniero_anim.animation.Play("PRIGIONIERO_consegnaoggetto_anim");
			isAnimating = true;
		}
	}
	
	void OnDragEnd(DragArgs e)
	{
		// The drop counts only when the last hit was the character's collider, the dragged object
		// is ITEM_CASACCA and waiting has begun.
		if(InputManager.lastObjHit == prigioniero_collider && (e.drag_obj).name == "ITEM_CASACCA" && waitForObject)
		{
			Interface.DragSuccess(e.drag_obj);
			
			GameObject.Find("AMIND02_MG02").collider.enabled = true;
			
			LogicManager.MinigameSuccess();
		}
		
	}
}
