/*
 * Drives the camera's orthographic size and position, either frame by frame from Update or through
 * named iTween tweens, and plays bloom flash effects. ChangeOrthoSize and MoveCamera only store a
 * goal, speed and offset and raise a flag; Update then eases toward that goal with a Lerp and
 * clears the flag on arrival. The tween methods first stop any running tween of the same name,
 * then record the goal and usually clear the flag so Update does not also move the camera. The
 * bloom effects animate the BloomAndLensFlares component on this object through update callbacks.
 */
using UnityEngine;
using System.Collections;

public class Cameraman : MonoBehaviour {
	
	public float _CameraGoal;
	public bool _isZooming;
	public bool _isMoving;
	public float _Speed;
	public float _Offset;
	
	public float _CameraMoveSpeed;
	public Vector3 _CameraMoveGoal;
	public float _CameraMoveOffset;

	void Start () {
	}
	
	/// <summary>
	/// Only records the request; Update performs the zoom. Update's zoom does not read offset and
	/// always finishes within 0.001 of targetSize.
	/// </summary>
	public void ChangeOrthoSize(float targetSize,float speed, float offset = 0) {
		_CameraGoal = targetSize;
		_Speed = speed;
		_Offset = offset;
		_isZooming = true;
	}
	
	/// <summary>
	/// Update stops once the camera is closer than goalOffset and does not snap to the goal. With
	/// the default of 0 the distance is never below it, so _isMoving stays set and Update keeps
	/// lerping.
	/// </summary>
	public void MoveCamera(Vector3 targetPos, float speed, float goalOffset = 0) {
		_CameraMoveGoal = targetPos;
		_CameraMoveSpeed = speed;
		_CameraMoveOffset = goalOffset;
		_isMoving = true;
	}
	
	public void ChangeOrthoSizeOneshot(float targetSize,float seconds, float offset = 0) {
		// Stopping by name lets a new zoom replace one started earlier by this method or
		// ChangeOrthoSizeZooming, instead of running alongside it.
		iTween.StopByName("ortho_camera_tween");
		Hashtable arguments = iTween.Hash(
            "name", "ortho_camera_tween",
            "from", Camera.mainCamera.orthographicSize,
            "to", targetSize,
            "time", seconds,
            "easetype", iTween.EaseType.easeInOutQuad,
            "onupdate", "OnOrthoChange");
		
		// iTween delivers onupdate values as a message to the target object, so OnOrthoChange runs
		// only if this component is on the main camera's object.
		iTween.ValueTo(Camera.mainCamera.gameObject, arguments);
		_CameraGoal = targetSize;
		_Offset = offset;
		// Clearing the flag stops Update's Lerp from working against the tween.
		_isZooming = false;
	}
	
	public void ChangeOrthoSizeZooming(float targetSize,float seconds, float offset = 0) {
		iTween.StopByName("ortho_camera_tween");
		Hashtable arguments = iTween.Hash(
            "name", "ortho_camera_tween",
            "from", Camera.mainCamera.orthographicSize,
            "to", targetSize,
            "time", seconds,
            "easetype", iTween.EaseType.linear,
            "onupdate", "OnOrthoChange");
		
		iTween.ValueTo(Camera.mainCamera.gameObject, arguments);
		_CameraGoal = targetSize;
		_Offset = offset;
		// This sets _isZooming, so Update's per-frame Lerp also changes camera.orthographicSize
		// while the linear tween runs.
		_isZooming = true;
	}
	
	public void MoveCameraOneshot(Vector3 targetPos,float seconds, float goalOffset = 0) {
		iTween.StopByName("move_camera_tween");
		Hashtable arguments = iTween.Hash(
            "name", "move_camera_tween",
            "position", targetPos,
            "time", seconds,
            "easetype", iTween.EaseType.easeInOutQuad);
		
		// A zero duration places the camera at once, skipping the tween. Any earlier move tween
		// has already been stopped.
		if(seconds == 0)camera.transform.position = targetPos;
		else iTween.MoveTo(gameObject,arguments);
		_CameraMoveGoal = targetPos;
		_CameraMoveOffset = goalOffset;
		_isMoving = false;
	}
	
	/// <summary>
	/// The tween follows the points as a path. _CameraMoveGoal is not updated and keeps its
	/// previous value.
	/// </summary>
	public void MoveCameraOneshot(Vector3[] targetPos,float seconds, float goalOffset = 0) {
		iTween.StopByName("move_camera_tween");
		Hashtable arguments = iTween.Hash(
            "name", "move_camera_tween",
            "path", targetPos,
            "time", seconds,
            "easetype", iTween.EaseType.easeInOutQuad);
		
		iTween.MoveTo(gameObject,arguments);
		_CameraMoveOffset = goalOffset;
		_isMoving = false;
	}
	
	public void MoveCameraPinch(Vector3 targetPos,float seconds, float goalOffset = 0) {
		iTween.StopByName("move_camera_tween");
		Hashtable arguments = iTween.Hash(
            "name", "move_camera_tween",
            "position", targetPos,
            "time", seconds,
            "easetype", iTween.EaseType.linear);
		
		if(seconds == 0)camera.transform.position = targetPos;
		else iTween.MoveTo(gameObject,arguments);
		_CameraMoveGoal = targetPos;
		_CameraMoveOffset = goalOffset;
		_isMoving = false;
	}
	
	public void OnOrthoChange(float fValue) {
		Camera.mainCamera.orthographicSize = fValue;
	}
	
    /// <summary>
    /// Bloom intensity falls from 2.0 to 0.2. The component is enabled first so the values can take
    /// effect.
    /// </summary>
    public void SE_BloomFlash(float time) {
		Hashtable arguments = iTween.Hash(
            "from", 2.0f,
            "to", 0.2f,
            "time", time,
            "onupdate", "OnBloomFlashUpdate",
            "easetype", iTween.EaseType.easeInOutQuad);
		BloomAndLensFlares flare = gameObject.GetComponent<BloomAndLensFlares>();
		if(!flare.enabled) {
			flare.enabled = true;
		}
		iTween.ValueTo(gameObject,arguments);
	}

    /// <summary>
    /// Two tweens share the same duration: intensity falls from 20 to 1 while the threshold rises
    /// from 0.1 to 0.7.
    /// </summary>
    public void SE_FlashBang(float time) {
		Hashtable intensityArguments = iTween.Hash(
            "from", 20.0f,
            "to", 1.0f,
            "time", time,
            "onupdate", "OnBloomFlashUpdate",
            "easetype", iTween.EaseType.easeInOutQuad);
			
		BloomAndLensFlares flare = gameObject.GetComponent<BloomAndLensFlares>();
		Hashtable thresholdArguments = iTween.Hash(
            "from", 0.1f,
            "to", 0.7f,
            "time", time,
            "onupdate", "OnBloomFlashUpdate2",
            "easetype", iTween.EaseType.easeInOutQuad);
		
		if(!flare.enabled) {
			flare.enabled = true;
		}
		iTween.ValueTo(gameObject,intensityArguments);
		iTween.ValueTo(gameObject,thresholdArguments);
	}
	
    public void OnBloomFlashUpdate(float bloomValue) {
		gameObject.GetComponent<BloomAndLensFlares>().bloomIntensity = bloomValue;
	}
    public void OnBloomFlashUpdate2(float bloomValue) {
		gameObject.GetComponent<BloomAndLensFlares>().bloomThreshhold = bloomValue;
	}
	
	// Update is called once per frame
	void Update () {
		if(_isZooming) {
            // A Lerp never lands exactly on the goal, so the zoom ends within a thousandth of it
            // and snaps there.
            if (Mathf.Abs(camera.orthographicSize - _CameraGoal) < 0.001f) {
                camera.orthographicSize = _CameraGoal;
                _isZooming = false;
            } else {
                // Multiplying by deltaTime*60 evens out the pace across frame rates. With _Speed
                // 0.1, t is 0.1 at 60 fps and 0.2 at 30 fps. Lerp clamps t at 1, so a large speed
                // jumps straight to the goal.
                camera.orthographicSize = Mathf.Lerp(
        			camera.orthographicSize,
        			_CameraGoal,
        			_Speed*Time.deltaTime*60.0f);
            }
		}
		
		if(_isMoving) {
			if(Vector3.Distance(camera.transform.position, _CameraMoveGoal) < _CameraMoveOffset) {
				_isMoving = false;
			} else {
				camera.transform.position = Vector3.Lerp(
					camera.transform.position,
					_CameraMoveGoal,
					_CameraMoveSpeed*Time.deltaTime*60.0f);
			}
		}
	}
}
