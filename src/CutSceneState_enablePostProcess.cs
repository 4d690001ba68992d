/*
 * Sets up the main camera's bloom and lens flare effect: intensity fixed at 1, the given bloom and
 * lens flare thresholds (defaults 0.5 and 0.1), and turned on or off by the enable flag.
 */
using UnityEngine;

public class CutSceneState_enablePostProcess : CutSceneState {

	private bool _enable;
	private float _threashhold;
	private float _lensthreashhold;


	public CutSceneState_enablePostProcess (string name, float startingTime, float totalTime, bool enable, float threashhold=0.5f, float lensthreashhold=0.1f):
	base(name,startingTime,totalTime){
		_enable = enable;
		_threashhold = threashhold;
		_lensthreashhold = lensthreashhold;
	}
	public override void Execute() {
		BloomAndLensFlares bloom = Camera.mainCamera.GetComponent<BloomAndLensFlares>();
		bloom.bloomIntensity = 1;
		bloom.bloomThreshhold = _threashhold;
		bloom.enabled = _enable;
		bloom.lensflareThreshhold = _lensthreashhold;

	}

}
