using UnityEngine;
using Hayate;

public class AMOCT07_VR01 : MonoBehaviour {
	
	public GameObject cellaEnergia;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnEnable()
    {
        InputManager.Pressed0 += new InputManager.MouseButtonPressed(On_Click);
    }

    public void OnDisable()
    {
        InputManager.Pressed0 -= new InputManager.MouseButtonPressed(On_Click);
    }

    void On_Click(InputEventArgs e)
    {
		// The cell is hidden and can no longer be hit once taken, so the item is given once.
		if(e.hit_obj == cellaEnergia)
		{
			LogicManager.InstanceLogicManager().GiveItem("ITEM_CELLAENERGIA");
			cellaEnergia.renderer.enabled = false;
			cellaEnergia.collider.enabled = false;
			Ariel.Play("triggerEettric02_sfx",Ariel.SoundType.SFX,"OneshotSound", false, true);
			
			LogicManager.VistaRavvicinata_Success(transform.parent.gameObject.name);
		}
	}
}
