/*
 * Sets this object's lens flare brightness each frame from its distance to movingObj, linearly
 * between two distance bounds.
 */
using UnityEngine;

public class LensProximity : MonoBehaviour {
	
	private float _fadeSpeed = 1;
	
	public float _tempGoalAlpha = 0.75f;

	private LensFlare _fade;
	private bool _fadeIn;
	public GameObject movingObj;
	public float maxDistance = 1;
	public float minDistance = 0;
	public float maxValue = 1;
	public float minValue = 0;
	float slope;
	
	void Start () {
		_fade = gameObject.GetComponent<LensFlare>();
		//max-min/max-min
		slope = (maxValue - minValue) / (maxDistance - minDistance);
	}
	
	private float GetAlpha(){
		float dist = Vector3.Distance(movingObj.transform.position, this.gameObject.transform.position);
		_tempGoalAlpha = dist;
		// With the defaults, a distance of 0.25 gives 1 - 1 × 0.25 = 0.75, and anything past
		// maxDistance gives minValue.
		if(dist < minDistance)		return maxValue;
		if(dist > maxDistance)		return minValue;
		// Falls from maxValue at minDistance to minValue at maxDistance.
		return maxValue - slope * (dist - minDistance);
	}
	
	// Update is called once per frame
	void Update () {
		_fade.brightness = GetAlpha();
	}
}
