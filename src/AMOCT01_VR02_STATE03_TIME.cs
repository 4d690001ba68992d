using UnityEngine;

/// <summary>
/// Frame counter shown as a clock text; it stops after 1001 frames.
/// </summary>
public class AMOCT01_VR02_STATE03_TIME : MonoBehaviour {
	int counter = 0;
	private TextMesh testo;
	// Use this for initialization
	void Start () {
		testo =  gameObject.GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		if(counter>1000)
			return;
		
		counter++;
		// Three clock fields, each running 0 to 59, come from the frame count, so the pace depends
		// on frame rate; for example 725 shows 7:12:5.
		testo.text = (counter%(100*60)/100).ToString()+":"+(counter%(10*60)/10).ToString()+":"+(counter%60).ToString();
	}
}
