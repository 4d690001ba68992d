/*
 * Tracks whether the key's collider has been enabled and whether this object's animation has
 * begun. SbloccaUsbCobra enables that collider only after the first of these is true.
 */
using UnityEngine;

public class AMIND05_BraccioMeccanico : MonoBehaviour {
	
	public GameObject chiaveCobraCiano;
	public bool start;
	public bool animStart;
	// Use this for initialization
	void Start () {
	
	}
	
	public void SbloccaUsbCobra()
	{
		if (start && chiaveCobraCiano != null)
			chiaveCobraCiano.collider.enabled = true;
	}
	
	public void BloccaUsbCobra()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		// start latches true on the first frame the collider is on; nothing in this class clears
		// it.
		if (!start && chiaveCobraCiano.collider.enabled)
			start = true;
		
		if (!animStart && this.gameObject.animation.isPlaying){
			animStart = true;
			this.gameObject.animation.playAutomatically = true;
		}
	}
}
