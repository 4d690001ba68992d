/*
 * Triggers the Cameraman's bloom flash on the main camera and passes it the state's total time.
 */
using UnityEngine;

public class CutSceneState_specialEffect : CutSceneState {
	
	public CutSceneState_specialEffect (string name, float startingTime, float totalTime):
	base(name,startingTime,totalTime){
		
		
	}
	
	public override void Execute() {
		Camera.mainCamera.GetComponent<Cameraman>().SE_BloomFlash(_totalTime);
		
		
	}
	
}
