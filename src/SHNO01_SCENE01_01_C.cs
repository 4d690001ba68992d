/*
 * Swings the main camera's VortexEffect angle back and forth while this object is active. Start
 * and OnEnable switch the effect on, and OnDisable switches it off. Update eases the angle toward
 * a goal of -25 or 25 and flips the goal once the angle is within 10 of it.
 */
using UnityEngine;

public class SHNO01_SCENE01_01_C : MonoBehaviour {
	
	private float _timer;

	private VortexEffect 	_distortion;

	float distortionGoal;
	float distortionSpeed = 75f;
	bool distortionUp;

	void Start () {

		_distortion = Camera.mainCamera.GetComponent<VortexEffect>();
		_distortion.enabled = true;
		_timer = Time.time;
		SetNewDistortionValue();
	}
	
	/// <summary>
	/// Switches the vortex on again when this object is shown again, as Start does the first time.
	/// </summary>
	void OnEnable () {
		_distortion = Camera.mainCamera.GetComponent<VortexEffect>();
		_distortion.enabled = true;
	}

	public void OnDisable () {

		_distortion.enabled = false;
	}

	void SetNewDistortionValue () {
		if(distortionUp==true){
			distortionUp = false;
			_timer = Time.time;
			distortionGoal = 25;
			Debug.Log("distortionSpeed");
		}else{
				distortionUp = true;
			_timer = Time.time;
			distortionGoal = -25;
				Debug.Log("distortionSpeed");
		}
	}
	
	void Update () {
		// Because of the margin of 10, the goal flips before the ease arrives, so the angle keeps
		// moving. The first goal is -25, since distortionUp starts false.
		if (Mathf.Abs(_distortion.angle - distortionGoal) < 10) SetNewDistortionValue ();
		_distortion.angle = iTween.FloatUpdate( _distortion.angle, distortionGoal, distortionSpeed*Time.deltaTime );
	}
}
