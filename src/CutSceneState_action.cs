/*
 * Starts an animation on the object named by the state: a tk2d sprite animation for type
 * "animSprite", or the Animation component for "anim"; other types do nothing.
 */
using UnityEngine;

public class CutSceneState_action : CutSceneState {
	private string _type;

	public CutSceneState_action (string name, float startingTime, float totalTime, string type):
	base(name,startingTime,totalTime){
		_type = type;

	}

	public override void Execute() {
		if(_type == "animSprite"){
			GameObject.Find(_name).GetComponent<tk2dAnimatedSprite>().Play();
		}
		if(_type == "anim"){
			GameObject.Find(_name).animation.Play();	
		}
	}
}
