/*
 * Handles a clickable or unlockable scene trigger. A click on the object, a drop of the required
 * inventory item, or a complete set of items for a combination each look up the LE_Trigger whose
 * id matches the game object's name in the current environment and pass it to
 * LogicManager.ExecuteTrigger. Execute then applies every effect set in the inspector: fades,
 * renderer and collider switches, sound, sprite change, animation, enabling other triggers,
 * destroying objects, lens flares and particles. It then reports completion through
 * Trigger_AM_Done and disables its collider and script. OnGameContinue replays the trigger with
 * isContinue set, so fades become immediate renderer changes.
 */
using UnityEngine;
using Hayate;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.XPath;
public class Trigger_AM : MonoBehaviour 
{	
	#region Variables
	bool	isFirstEnableDone;
    /// <summary>
    /// Set only by OnGameContinue; it makes Execute switch renderers directly instead of adding
    /// timed FadeObject fades.
    /// </summary>
    bool    isContinue;
    
	/// <summary>
	/// Becomes true once the unlockWithObj item has been dropped on this object; until then Execute
	/// only shows the observe monologue and returns.
	/// </summary>
	protected bool objectUsed;
    /// <summary>
    /// The literal string "null", not a null reference, means no item is required; OnEnable,
    /// OnDestroy and Execute all compare against it.
    /// </summary>
    public string unlockWithObj = "null";
    /// <summary>
    /// Uses the same "null" convention; otherwise it is the logic element id shown as a monologue
    /// when the trigger is run while still locked.
    /// </summary>
    public string onObserbe = "null";
	
	public bool fadeOut;
	public GameObject fadeOutAnother;
	
	public bool enableRender;
	public bool disableRenderer;
    public GameObject enableRenderAnother;
	public GameObject enableCollider;
	
	public bool fadeIn;
	public GameObject fadeInAnother;
	
	public bool playSound;
    public string playSoundClip;
	
	public string switchSprite;
	public string PlaySpriteAnimation;
	public string PlayAnimation;
	public string SwitchScriptState;
    
    /// <summary>
    /// Cached in Awake for switchSprite; it stays null when the object has no tk2dSprite.
    /// </summary>
    tk2dSprite _sprite;  
    
    public List<Trigger_AM> activateTrigger;
    public List<GameObject> destroyGameobjects;
    public List<ParticleSystem> EnableParticles;
    public List<GameObject> EnableColliders;
    public List<GameObject> EnableRenderers;
    public List<GameObject> DisableRenderers;
    public List<LensFlare> EnableLens;

    /// <summary>
    /// Item names that must all be in the inventory at once before Update performs the combination.
    /// </summary>
    public List<string> combineObjects;
	public LogicManager LOGIC_MANAGER;
	
	#endregion
	void Awake()
	{
        _sprite = gameObject.GetComponent<tk2dSprite>();
        LOGIC_MANAGER = LogicManager.InstanceLogicManager();
	}

	//******************************************************************
	// Use this for initialization
	//******************************************************************		
	void Start () {	
	
	 
	}
	//******************************************************************
	// Update is called once per frame
	//******************************************************************	
	void Update () {
        //controllo se ho un trigger che viene attivato da piu' oggeti
        if (combineObjects != null && combineObjects.Count > 0)
        {
            foreach (string objName in combineObjects)
            {
                // Any missing item exits at once, so nothing is consumed until the full set is
                // held; with ["A","B"] and only A held, every frame stops here.
                if (!LOGIC_MANAGER.FindItemIninventory(objName)) return; //se manca un oggetto esco senza far nulla
            }

            // If no LE_Trigger id matches the object name, this empty instance is what gets passed
            // to ExecuteTrigger.
            LE_Trigger trigger = new LE_Trigger();
            foreach (LE_Trigger t in LogicManager.currentAct.currentAmbiente.triggers)
            {
                if (t.id == name) { trigger = t; break; }
            }


            //combino gli oggetti
            foreach (string objName in combineObjects)
            {
                LogicManager.FindItemInLogic(objName).active = false;
                LogicManager.FindItemInLogic(objName).done = true;
                foreach (GameObject o in Interface.InventoryItemsObjs)
                {
                    // Matching objects are gathered in CancelItemsObjs rather than removed here,
                    // because removing from InventoryItemsObjs inside its own foreach would break
                    // the enumeration.
                    if (o.name == objName) { LOGIC_MANAGER._interface.CancelItemsObjs.Add(o); } //inserisco gli items in una lista temporanea per fare l'hide
                }
            }
            //cancello gli oggetti e mostro tutti gli altri
            foreach (GameObject e in LOGIC_MANAGER._interface.CancelItemsObjs)
            {
                // Each gathered item leaves the inventory list before its GameObject is destroyed,
                // then the remaining items are shown and repositioned.
                Interface.InventoryItemsObjs.Remove(e);
                Destroy(e);
            }
            LOGIC_MANAGER._interface.ShowAllItems(true); // mostro tutti gli oggetti
            Interface.ReposItemsInInventory();

            //fine combinazione

            //dopo aver combinato l'oggetto eseguo il trigger
            LOGIC_MANAGER.ExecuteTrigger(trigger);
        }
    }
	

	public void OnEnable()
	{
        // Click handling is attached on every enable; OnDisable and OnDestroy detach it again.
        InputManager.Mouse0DownAttach(OnTrigger_AM_Click);
        

        // The drag handler is attached only when an unlock item is configured.
        if (unlockWithObj != "null") Interface.DragComplete += OnDragEnd;
        
	}

    public void OnDisable()
    {
        InputManager.Mouse0DownDetach(OnTrigger_AM_Click);
        // Removing a handler that was never added to a C# event does nothing, so this needs no
        // unlockWithObj check.
        Interface.DragComplete -= OnDragEnd;
    }
    public void OnDestroy()
    {
        //I need to disable it on destroy since unity sometimes calls OnDestroy() and DOESN'T call OnDisable() :/
        InputManager.Mouse0DownDetach(OnTrigger_AM_Click);
        if (unlockWithObj != "null") Interface.DragComplete -= OnDragEnd;
    }
    //this function is called when you continue the game, it just set the state your trigger was left in
    public virtual void OnGameContinue()
    {
        
        unlockWithObj = "null"; //put the null state so you dont trigger the drag event      
        isContinue = true;
        // The 'as' cast yields null if the logic element found under this name is not an
        // LE_Trigger.
        LogicManager.InstanceLogicManager().ExecuteTrigger(LogicManager.FindLeInLogic(gameObject.name) as LE_Trigger);
    }
	public virtual void Execute()
	{
        // Locked path: without the required item, a run only shows the observe monologue and
        // resets the active logic element, with no effects and no completion.
        if (unlockWithObj != "null" && !objectUsed)
        {
            if (onObserbe != "null")
            {
                LogicElement le = LogicManager.FindLeInLogic(onObserbe);
                // The monologue is loaded only if it exists, is not done and is not already
                // current, so repeated clicks do not restart it.
                if (le != null && !le.done && LogicManager.currentActiveMonologue != le)
                {
                    Debug.Log("OnObserve02");
                    le.active = true;
                    LogicManager.currentActiveMonologue = le;
                    LogicManager.InstanceLogicManager().LoadMonologueNonStatic();
                }
            }

            LogicManager.currentActiveLogicElement = LogicManager.currentAct.currentAmbiente;
            return;
        }
		if(fadeOut)
        {
            // On continue the end state is set at once; otherwise an added FadeObject fades the
            // object out over 0.5 seconds.
            if (isContinue) renderer.enabled = false;
            else gameObject.AddComponent<FadeObject>().FadeOut(0.5f,true);
            
           
        }
        if(fadeOutAnother != null)
        {
            if (isContinue) fadeOutAnother.renderer.enabled = false;
            else fadeOutAnother.AddComponent<FadeObject>().FadeOut(0.5f, true);
           
        }
		if(fadeIn)
        {
            if (isContinue) renderer.enabled = true;
            else gameObject.AddComponent<FadeObject>().FadeIn(0.5f);
        }
		
		if(fadeInAnother != null)
        {
            if (isContinue) fadeInAnother.renderer.enabled = true;
            else fadeInAnother.AddComponent<FadeObject>().FadeIn(0.5f);
		}
		if(enableRender)
		{
			gameObject.renderer.enabled = true;
		}
		 if(disableRenderer)
		{
			gameObject.renderer.enabled = false;
		}
		if(enableRenderAnother != null)
		{
            enableRenderAnother.renderer.enabled = true;
		}
		if(enableCollider != null)
		{
			if(enableCollider.collider != null) enableCollider.collider.enabled = true;
		}
		if(playSound)
		{
			
		}
		// The clip is played as a one-shot sound effect through Ariel.
		if (playSoundClip != string.Empty)
        {
            Ariel.Play(playSoundClip, Ariel.SoundType.SFX, "OneshotSound", false, true);
	    }
		if(switchSprite != string.Empty)
		{
            // The sprite is switched by looking up the frame id from its name in the sprite's
            // collection.
            _sprite.spriteId = _sprite.GetSpriteIdByName(switchSprite);
		}
		
		if(PlaySpriteAnimation != string.Empty)
		{

		}
		
		if(PlayAnimation != string.Empty)
		{
			 // The string's content is not used here; a non-empty value only plays this object's
			 // default animation.
			 animation.Play();	
		}
		
		//Attivo altri trigger
		if(activateTrigger != null)
		{
            foreach(Trigger_AM trigger in activateTrigger)
            {
				// Both the script and the collider of each linked trigger are enabled, so it can
				// receive clicks again.
				trigger.enabled = true;
				if(trigger.gameObject.collider != null) trigger.gameObject.collider.enabled = true;
			}
		}
        //distruggo il gameobjet
        if (destroyGameobjects != null)
        {
            foreach (GameObject g in destroyGameobjects)
            {
                if (g != null) Destroy(g);
            }
        }
        //abilito tutti i collider di gameobject passati tramite la lista
        if (EnableColliders != null)
        {
            foreach (GameObject g in EnableColliders)
            {
                g.collider.enabled = true;
            }
        }
        //abilito tutti i renderer di gameobject passati tramite la lista
        if (EnableRenderers != null)
        {
            foreach (GameObject g in EnableRenderers)
            {
                g.renderer.enabled = true;
            }
        }
        //disabilito tutti i renderer di gameobject passati tramite la lista
        if (DisableRenderers != null)
        {
            foreach (GameObject g in DisableRenderers)
            {
                g.renderer.enabled = false;
            }
        }
        //abilito tutti i lens flare della lista
        if (EnableLens != null)
        {
            foreach (LensFlare g in EnableLens)
            {
                if (g != null) g.enabled = true;
            }
        }
        if (EnableParticles != null)
        {
            foreach (ParticleSystem g in EnableParticles)
            {
                g.enableEmission = true;
            }
        }
        //disabilito i vari collider e lo script
        LogicManager.InstanceLogicManager().Trigger_AM_Done();
		if(collider != null) collider.enabled = false;
		enabled = false;            
	}
	public virtual void OnTrigger_AM_Click(InputEventArgs e)
	{
        // Clicks are ignored while Interface.swiftDrag is set.
        if(Interface.swiftDrag) return;
        if (e.hit_obj == gameObject)
        {
            LE_Trigger trigger = new LE_Trigger();
            foreach (LE_Trigger t in LogicManager.currentAct.currentAmbiente.triggers)
            {
                if (t.id == name) { trigger = t; break; }
            }

            LOGIC_MANAGER.ExecuteTrigger(trigger);
        }
       
    
	}
    private void OnDragEnd(DragArgs e)
    {
        // A drop counts only if the last object hit by input is this one and the dragged item's
        // name equals unlockWithObj.
        if (InputManager.lastObjHit == gameObject && e.drag_obj.name == unlockWithObj)
        {
            Interface.DragSuccess(e.drag_obj);
            // The flag is set before ExecuteTrigger, so a later Execute gets past the locked
            // check.
            objectUsed = true;
            LE_Trigger trigger = new LE_Trigger();
            foreach (LE_Trigger t in LogicManager.currentAct.currentAmbiente.triggers)
            {
                if (t.id == name)
                {
                    trigger = t;
                    break;
                }
            }

            LOGIC_MANAGER.ExecuteTrigger(trigger);
        }
    }
}
