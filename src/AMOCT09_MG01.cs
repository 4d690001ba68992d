/*
 * Runs a five-ring lock puzzle: clicks rotate whichever ring lies under the cursor by 90 degrees,
 * and each ring stays locked until its matching key item is dragged onto its collider. Lock state
 * lives in the LogicManager elements AMOCT09_MG01_KEY1 to KEY5, where done true means locked;
 * Start reads them and creates missing ones as locked, and OnDragEnd clears them. The ring a click
 * rotates is chosen only from the cursor's screen distance to circle4's centre. Success is
 * reported once, when every ring has visibly settled at zero degrees, and the skip button is
 * enabled a single time once no ring is locked.
 */
using System;
using UnityEngine;

public class AMOCT09_MG01 : MonoBehaviour
{
    /// <summary>
    /// Screen position of circle4, captured once in Start; clicks measure their distance from it.
    /// </summary>
    private Vector2 center;
    public AMOCT09_MG01Circle[] circles;

    public GameObject keyColliders1;
    public GameObject keyColliders2;
    public GameObject keyColliders3;
    public GameObject keyColliders4;
    public GameObject keyColliders5;
    
    /// <summary>
    /// Set when the matching element already exists in the logic list, so Start creates only the
    /// missing ones.
    /// </summary>
    private bool key1FindedInLogic = false;
    private bool key2FindedInLogic = false;
    private bool key3FindedInLogic = false;
    private bool key4FindedInLogic = false;
    private bool key5FindedInLogic = false;

    private bool successdone;
    /// <summary>
    /// Guards the skip button so it is enabled at most once, whether from Start or from a later
    /// drag.
    /// </summary>
    private bool skipStarted = false;

    public void Start()
	{
        // attivo ML02
        if(!LogicManager.FindLeInLogic("AMOCT08_ML02").done){
            LogicManager.InstanceLogicManager().UnlockLogic("AMOCT08_ML02");
            LogicManager.currentActiveMonologue = LogicManager.FindLeInLogic( "AMOCT08_ML02" );
            
            GameObject.Find("LogicManager").GetComponent<LogicManager>().LoadMonologueNonStatic();
            GameObject.Find("AMOCT08_TR_CHIAVI").collider.enabled = true;
        }
        
	    foreach (var le in LogicManager.ActLogicElemetsList)
	    {
	        if (le.id == "AMOCT09_MG01_KEY1"){
	            this.key1FindedInLogic = true;
	            // A done element keeps the ring locked; OnDragEnd sets done to false when the key
	            // is used, so an earlier unlock is read back here.
	            this.circles[0].locked = le.done;
            }
	        else if (le.id == "AMOCT09_MG01_KEY2")
	        {
	            this.key2FindedInLogic = true;
	            this.circles[1].locked = le.done;
	        }
	        else if (le.id == "AMOCT09_MG01_KEY3")
	        {
	            this.key3FindedInLogic = true;
	            this.circles[2].locked = le.done;
	        }
	        else if (le.id == "AMOCT09_MG01_KEY4")
	        {
	            this.key4FindedInLogic = true;
	            this.circles[3].locked = le.done;
	        }
	        else if (le.id == "AMOCT09_MG01_KEY5")
	        {
	            this.key5FindedInLogic = true;
	            this.circles[4].locked = le.done;
	        }
	    }

	    // No element means the key was never used, so the element is added as done and this ring
	    // stays locked.
	    if (!this.key1FindedInLogic)
	    {
	        LogicElement le = new LogicElement();
	        le.id = "AMOCT09_MG01_KEY1";
	        le.done = true;
	        this.circles[0].locked = true;
	        LogicManager.AddLeInLogic(le);
	    }
        
	    if (!this.key2FindedInLogic)
	    {
	        LogicElement le = new LogicElement();
	        le.id = "AMOCT09_MG01_KEY2";
	        le.done = true;
	        this.circles[1].locked = true;
	        LogicManager.AddLeInLogic(le);
	    }
        
	    if (!this.key3FindedInLogic)
	    {
	        LogicElement le = new LogicElement();
	        le.id = "AMOCT09_MG01_KEY3";
	        le.done = true;
	        this.circles[2].locked = true;
	        LogicManager.AddLeInLogic(le);
	    }
        
	    if (!this.key4FindedInLogic)
	    {
	        LogicElement le = new LogicElement();
	        le.id = "AMOCT09_MG01_KEY4";
	        le.done = true;
	        this.circles[3].locked = true;
	        LogicManager.AddLeInLogic(le);
	    }
        
	    if (!this.key5FindedInLogic)
	    {
	        LogicElement le = new LogicElement();
	        le.id = "AMOCT09_MG01_KEY5";
	        le.done = true;
	        this.circles[4].locked = true;
	        LogicManager.AddLeInLogic(le);
	    }

        // Only circle4's centre is used, so the ring bands below are concentric around that point.
        this.center = (Vector2)Camera.main.WorldToScreenPoint(GameObject.Find("circle4").transform.position);

        // Initialize circles
        this.circles[0].InitRotation(90);
        this.circles[1].InitRotation(180);
        this.circles[2].InitRotation(90);
        this.circles[3].InitRotation(90);
        this.circles[4].InitRotation(180);

        // If all five keys were already used, skip is enabled right away.
        if (!skipStarted && !circles[0].locked && !circles[1].locked && !circles[2].locked && !circles[3].locked && !circles[4].locked)
        {
            this.skipStarted = true;
	        GameObject.Find("MinigameWindow").GetComponent<MinigameWindow>().EnableSkipButton();
        }
        
		InputManager.currentLayer.value = LayerMask.NameToLayer("MG");
        InputManager.Mouse0DownAttach(hClick);  
    }

    public void Update()
    {
        bool allIsOk = true;

        foreach (AMOCT09_MG01Circle circle in this.circles)
        {
            circle.Update();
            // isOnGoal reads the eased transform rather than the target, so success waits until
            // every ring has settled within 1 degree.
            if (!circle.isOnGoal)
            {
                allIsOk = false;
            }
        }
        
        if (allIsOk && !successdone)
        {
            this.successdone = true;
            LogicManager.MinigameSuccess();
        }
    }
    
    // Distruttore
    public void OnDestroy()
    {
        InputManager.Mouse0DownDetach(hClick);
    }
    
    public void hClick(InputEventArgs e)
    {
        // Find position difference from center of screen
        float dist = Vector2.Distance((Vector2)Input.mousePosition, this.center) / Screen.height;
        // Bands are 5% of screen height wide, starting at 13%. For example, d=0.20 gives
        // ceil((20-13)/5)=ceil(1.4)=2; anything up to 0.13 clamps to 0; anything above 0.33 gives
        // 5, which is ignored.
        int index = Mathf.Clamp((int)Mathf.Ceil((dist * 100 - 13) / 5), 0, 5);
        
        Debug.Log(dist + "  " + index);
        
        if(index == 5)
            return;
        
        // The ring index doubles as the direction input for Rotate; locked rings ignore the click.
        this.circles[index].Rotate( index );
    }

    public void OnEnable() {
        // Register the event to know when drag ends
        Interface.DragComplete += OnDragEnd;
    }
    
    public void OnDisable() {
        // Unregister the event
        Interface.DragComplete -= OnDragEnd;
    }
    /// <summary>
    /// A drop counts only when the dragged item's name and the collider last under the cursor both
    /// match the same key; any other drop leaves the rings unchanged.
    /// </summary>
    private void OnDragEnd(DragArgs e) {
        if (e.drag_obj.name == "ITEM_IRONMAIDENKEY1" && InputManager.lastObjHit == keyColliders1)
        {
            Interface.DragSuccess(e.drag_obj);

            foreach (var le in LogicManager.ActLogicElemetsList)
            {
                if (le.id == "AMOCT09_MG01_KEY1"){
                    // Clearing done unlocks the ring now and is read back by the next Start.
                    le.done = false;
                    this.circles[0].locked = le.done;
                }
            }
        }
        else if (e.drag_obj.name == "ITEM_IRONMAIDENKEY2" && InputManager.lastObjHit == keyColliders2)
        {
            Interface.DragSuccess(e.drag_obj);
            
            foreach (var le in LogicManager.ActLogicElemetsList)
            {
                if (le.id == "AMOCT09_MG01_KEY2"){
                    le.done = false;
                    this.circles[1].locked = le.done;
                }
            }
        }
        else if (e.drag_obj.name == "ITEM_IRONMAIDENKEY3" && InputManager.lastObjHit == keyColliders3)
        {
            Interface.DragSuccess(e.drag_obj);
            
            foreach (var le in LogicManager.ActLogicElemetsList)
            {
                if (le.id == "AMOCT09_MG01_KEY3"){
                    le.done = false;
                    this.circles[2].locked = le.done;
                }
            }
        }
        else if (e.drag_obj.name == "ITEM_IRONMAIDENKEY4" && InputManager.lastObjHit == keyColliders4)
        {
            Interface.DragSuccess(e.drag_obj);
            
            foreach (var le in LogicManager.ActLogicElemetsList)
            {
                if (le.id == "AMOCT09_MG01_KEY4"){
                    le.done = false;
                    this.circles[3].locked = le.done;
                }
            }
        }
        else if (e.drag_obj.name == "ITEM_IRONMAIDENKEY5" && InputManager.lastObjHit == keyColliders5)
        {
            Interface.DragSuccess(e.drag_obj);

            foreach (var le in LogicManager.ActLogicElemetsList)
            {
                if (le.id == "AMOCT09_MG01_KEY5"){
                    le.done = false;
                    this.circles[4].locked = le.done;
                }
            }
        }




        // Checked after every drop, so inserting the last key enables skip.
        if (!skipStarted && !circles[0].locked && !circles[1].locked && !circles[2].locked && !circles[3].locked && !circles[4].locked)
        {
            this.skipStarted = true;
            GameObject.Find("MinigameWindow").GetComponent<MinigameWindow>().EnableSkipButton();
        }
    }
}

[Serializable]
public class AMOCT09_MG01Circle
{
    public Transform transform;
    
    public float rotation;

    /// <summary>
    /// Starts locked; the controller overwrites this from the logic list in Start.
    /// </summary>
    public bool locked = true;

    public bool isOnGoal
    {
        // Euler z is reported in the range 0 to 360, so both ends are tested to accept angles just
        // either side of zero.
        get { return this.transform.localRotation.eulerAngles.z < 1f ||  transform.localRotation.eulerAngles.z > 359f; }
    }

    public void Update()
    {
        // Eases toward the target angle at 10 times deltaTime; the target grows without wrapping,
        // which Quaternion.Euler absorbs.
        this.transform.localRotation = Quaternion.Lerp(this.transform.localRotation, Quaternion.Euler(0, 0, rotation), 10.0f * Time.deltaTime);
    }
    
    /// <summary>
    /// Sets the target and the transform together, so a ring does not animate from its scene pose
    /// into its start angle.
    /// </summary>
    public void InitRotation(float rotZ){
        this.rotation = rotZ;
        this.transform.localRotation = Quaternion.Euler(0, 0, rotation);
    }

    public void Rotate(int index)
    {
        if (this.locked) return;
        
        // Mathf.Cos takes radians, so the step sign follows cos(45·index+45): index 0 gives
        // cos(45)≈0.53 and +90, indices 1 to 3 give negative cosines and -90, and index 4 gives
        // cos(225)≈0.37 and +90.
        this.rotation += 90.0f * Mathf.Sign(Mathf.Cos(index * 45 + 45));
    }
}
