/*
 * Plays the sound named by the state through Ariel as an SFX, passing goName as the game object
 * name.
 */
using UnityEngine;

public class CutSceneState_playSound : CutSceneState {
	

	private string _goName;
	

	public CutSceneState_playSound (string name,string goName, float startingTime, float totalTime):
	base(name,startingTime,totalTime){
		_goName = goName;

	}
	public override void Execute() {

		Ariel.Play(_name, Ariel.SoundType.SFX , _goName, false, true);


	}
	


}
