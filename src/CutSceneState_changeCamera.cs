/*
 * Switches the main camera between orthographic and perspective projection, using the flag given
 * at construction.
 */
using UnityEngine;

public class CutSceneState_changeCamera : CutSceneState {

	private bool _isOrtho;
	public CutSceneState_changeCamera (string name, float startingTime, float totalTime, bool isOrtho):
	base(name,startingTime,totalTime){
		_isOrtho = isOrtho;
	}
	
	public override void Execute() {
		if(_isOrtho){
			Camera.mainCamera.orthographic=true;
		}else{
			Camera.mainCamera.orthographic=false;	
		}
	}

}
