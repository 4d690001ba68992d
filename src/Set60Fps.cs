using UnityEngine;

public class Set60Fps : MonoBehaviour {

	// Use this for initialization
	void  Start () {
	
	   // Only a target; when vSync is on, the vSync setting decides the rate.
	   Application.targetFrameRate = 60;
        
	
	}
	
	
}
