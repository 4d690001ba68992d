/*
 * Gives a phone screen sprite the material picMaterial and passes the sprite's first UV coordinate
 * as _OffsetX and _OffsetY, with _OffsetScale 0 and _Scale 1.
 */
using UnityEngine;

public class PhoneMaterial : MonoBehaviour 
{
	public Transform _screen ; 
	public Material picMaterial ; 
	
	// Use this for initialization
	void Start () 
	{
		_screen.renderer.material = picMaterial ;
		_screen.renderer.material.SetFloat("_OffsetX" , _screen.GetComponent<tk2dSprite>().GetUvs()[0].x);
		_screen.renderer.material.SetFloat("_OffsetY" , _screen.GetComponent<tk2dSprite>().GetUvs()[0].y);
		_screen.renderer.material.SetFloat("_OffsetScale" , 0);
		_screen.renderer.material.SetFloat("_Scale" , 1);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
