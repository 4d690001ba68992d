/*
 * Stops the running cutscene when this state executes. It finds the scene's controller object,
 * picked by the name of the loaded level, and calls Stop on its reader.
 */
using UnityEngine;
using System.Collections.Generic;
public class CutSceneState_Stop : CutSceneState {
	static Dictionary<string, int> cs;
	public CutSceneState_Stop (string name,float startingTime, float totalTime):
	base(name,startingTime,totalTime){
	}
	public override void Execute() {
		Debug.Log("StopCutscene "+_name);
		// Only these three level names are handled; in any other level Execute only logs the
		// message.
		switch(Application.loadedLevelName){
        case "SHNO01_SCENE01":
            GameObject.Find("SHNO01_SCENE01").GetComponent<SHNO01_SCENE01>().reader.Stop(true, true);
            break;
        case "CS01":
            GameObject.Find("CS01").GetComponent<CS01>().reader.Stop(true, true);
            break;
        case "CS02":
            GameObject.Find("CS02").GetComponent<CS02>().reader.Stop(true, true);
            break;            
        }
	}
}
