/*
 * Moves the main camera, changes its orthographic size, or both, through its Cameraman component.
 * A total time of zero makes the change instant; otherwise it is spread over that time.
 */
using UnityEngine;

public class CutSceneState_movecamera : CutSceneState {
	
	private bool _move;
	private bool _changeOrtho;
	private float _ortho;
	private Vector3[] _path;

	/// <summary>
	/// ortho is used only when changeOrtho is set, and path may be null.
	/// </summary>
	public CutSceneState_movecamera (string name, float startingTime, float totalTime, bool move,  Vector3 pos, bool changeOrtho, float ortho, Vector3[] path=null):
	base(name,startingTime,totalTime){
		
		_pos = pos;
		_move = move;
		_changeOrtho = changeOrtho;
		_ortho = ortho;
		_path = path;
		
	}

	// Move only, as the other callers pass it: no zoom (ortho 1), no path.
	public CutSceneState_movecamera (string name, float startingTime, float totalTime, bool move, Vector3 pos):
	this(name,startingTime,totalTime,move,pos,false,1){
	}

	public override void Execute() {
			if(_move){
            Debug.Log("Move Camera");
				if(_totalTime==0){
					Camera.mainCamera.GetComponent<Cameraman>().MoveCameraOneshot(_pos,0,0);
				}else{
                    if (_path == null)
                    {
                        Camera.mainCamera.GetComponent<Cameraman>().MoveCameraOneshot(_pos, _totalTime, 0);
                    }
                    else
                    {
                        // When a path is given, the camera follows those points instead of going
                        // straight to the single position.
                        Camera.mainCamera.GetComponent<Cameraman>().MoveCameraOneshot(_path, _totalTime, 0);

                    }
				}
			}
            
            // This is separate from the move, so one state can both move and zoom over the same
            // total time.
            if (_changeOrtho){
                Debug.Log("Change camera ortho");
                if (_totalTime == 0)
                {
                    Camera.mainCamera.GetComponent<Cameraman>().ChangeOrthoSizeOneshot(_ortho, 0, 0);
                }
                else
                {
                    Camera.mainCamera.GetComponent<Cameraman>().ChangeOrthoSizeOneshot(_ortho, _totalTime, 0);
                }
			}
	}
}
