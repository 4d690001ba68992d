/*
 * At start, puts picMaterial on _screen and feeds it the first UV of the sprite as offsets, with
 * offset scale 0 and scale 1. On enable, it sets the camera bloom threshold to 0.5.
 */
using UnityEngine;

public class AMOCT03_Effects : MonoBehaviour {

	public Transform _screen;
	public Material picMaterial;

	// Use this for initialization
	void Start ()
	{
		_screen.renderer.material = picMaterial;
		_screen.renderer.material.SetFloat ("_OffsetX", _screen.GetComponent<tk2dSprite>().GetUvs()[0].x);
		_screen.renderer.material.SetFloat ("_OffsetY", _screen.GetComponent<tk2dSprite>().GetUvs()[0].y);
		_screen.renderer.material.SetFloat ("_OffsetScale", 0);
		_screen.renderer.material.SetFloat ("_Scale", 1);
	}
	
	void OnEnable ()
	{
		Camera.main.GetComponent<BloomAndLensFlares>().bloomThreshhold = 0.5f;
	}

	void OnDisable ()
	{
		
	}
}
