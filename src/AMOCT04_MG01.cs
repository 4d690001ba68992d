using System;
using UnityEngine;

/// <summary>
/// Cylinder puzzle: each click turns a cylinder 90 degrees, and it is solved when every cylinder
/// reaches goalRotation.
/// </summary>
public class AMOCT04_MG01 : MonoBehaviour
{
    // Controller principale del puzzle, possiede tutti i compoenti necessari
    public AMOCT04_MG01Gear[] gears;
    public AMOCT04_MG01Cylinder[] cylinders;
    private bool successdone;

    // Start is called before the first frame
    public void Start()
    {
		InputManager.currentLayer.value = LayerMask.NameToLayer("MG");
       
        InputManager.Mouse0DownAttach(OnClick);
    }

    // Update is called once per frame
    public void Update()
    {
        bool allIsOk = true;

        foreach (AMOCT04_MG01Cylinder cylinder in cylinders)
        {
            // If at least one cylinder is not oriented properly, its a fail
            if (!cylinder.Update())
                allIsOk = false;
        }
        
        // Gears always update regardless of code state
        foreach (AMOCT04_MG01Gear gear in gears)
        {
            gear.Update();
        }
        Debug.Log("SUCCESS="+allIsOk);
        if (allIsOk && !successdone)
        {
            this.successdone = true;
            LogicManager.MinigameSuccess();
        }
    }
    
    // Called when GameObject is destroyed
    void OnDestroy()
    {
        // Remove event handlers during the destroy method!
        InputManager.Mouse0DownDetach(OnClick);
    }

    /// <summary>
    /// Manages the main GUI click event.
    /// Cylinders respond instantly by rotating, gears tick on every click.
    /// We also add sanity checks to make sure the user is clicking on something relevant.
    /// </summary>
    private void OnClick(InputEventArgs e){

        if (e.hit_obj == null)
            return;

        string cylinderName = e.hit_obj.name;

        // Perform the cylinder level interaction: check which cylinder user is pressing and rotate it
        foreach (AMOCT04_MG01Cylinder cylinder in cylinders)
        {
            if (cylinder.transform.gameObject.name == cylinderName)
            {
                string sfxname = "triggerMetal0" + UnityEngine.Random.Range(1, 6).ToString() + "_sfx";
                Ariel.Play(sfxname, Ariel.SoundType.SFX, "OneshotSound", false, true);
                cylinder.AddRotation(90);
                break;
            }
        }

        // Even if the user fails to press a cylinder, we still tick the gear
        foreach (AMOCT04_MG01Gear gear in gears)
        {
            gear.Tick();
        }
    }

    public void TryUnlock()
    {
    }
}

[Serializable]
public class AMOCT04_MG01Gear
{
    public Transform transform;
    
    private float t;
    public float speed = 1.0f;

    public void Tick(){
        // Each click adds 30 times speed degrees; t keeps growing and the Euler angle wraps
        // visually.
        t += 30.0f * speed;
    }

    public void Update()
    {
        this.transform.localRotation = Quaternion.Slerp(this.transform.localRotation, Quaternion.Euler(0, 0, this.t), 10.0f * Time.deltaTime);
    }
}

[Serializable]
public class AMOCT04_MG01Cylinder
{
    public Transform transform;
    
    public int goalRotation;
    public int rotation;

    public bool Update()
    {
        // The model is drawn with a fixed 270 degree x tilt and a 15 degree offset; only the
        // rotation value is compared with the goal.
        this.transform.localRotation = Quaternion.Slerp(this.transform.localRotation, Quaternion.Euler(270, this.rotation + 15, 0), 10.0f * Time.deltaTime);
        return this.rotation == this.goalRotation;
    }
    
    public void AddRotation(int rotToAdd)
    {
        this.rotation += rotToAdd;
        // Kept within 0 to 270 in 90 degree steps, so goalRotation has to be 0, 90, 180 or 270 or
        // it can never match.
        this.rotation = this.rotation % 360;
    }
}
