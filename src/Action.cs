using UnityEngine;

/// <summary>
/// Base for cutscene steps: LogicManager calls Execute, and the step calls EndAction when it is
/// done.
/// </summary>
public class Action : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public virtual void Execute(){
		//viene inizializzata
	}
	
	public void EndAction(){
		// Needs an active object named exactly LogicManager that has a LogicManager component.
		LogicManager manager = GameObject.Find("LogicManager").GetComponent<LogicManager>();
		manager.EndAction();
	}
	
	public virtual void OnGameContinue(){
		//overrided nelle classi dove serve
	}
	

}
