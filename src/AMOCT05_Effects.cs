/*
 * Each frame copies light01's color onto light02 with a reduced alpha; enabling sets the camera
 * bloom threshold to 0.5.
 */
using UnityEngine;

public class AMOCT05_Effects : MonoBehaviour {

	public tk2dSprite _light01;
	public tk2dSprite _light02;
	private Color _color;

	// Use this for initialization
	void Start ()
	{
	}

	void Update ()
	{	
		_color = _light01.color;
		// For an alpha of 0.8, light02 gets (0.8 − 0.2) / 3 = 0.2.
		_color.a = (_color.a-.2f)/3;
		_light02.color = _color;
	}

	void OnEnable ()
	{
		Camera.main.GetComponent<BloomAndLensFlares>().bloomThreshhold = 0.5f;
	}

	void OnDisable ()
	{
		
	}
}
