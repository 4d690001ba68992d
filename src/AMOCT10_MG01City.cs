/*
 * City marker: Init hides its renderer and optional arch, TurnOn reveals them and restarts the
 * arch fade, and Update stores a GUI-space screen position and a facing value every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class AMOCT10_MG01City
{
	public Transform transform;

	public string textID;

	public Transform arch;

	public Vector2 pos2D;

	public float z;

	private bool _on;

	private float _archFade;

	public void Init()
	{
		transform.renderer.enabled = false;
		
		if(arch)
		{
			arch.renderer.enabled = false;
		}
	}

	public void Update()
	{
		pos2D = Camera.main.WorldToScreenPoint(transform.position);
		pos2D.y = (Screen.height - pos2D.y);
		// z is the cosine between the camera's forward axis and the marker's direction from its
		// parent.
		z = Vector3.Dot(Camera.main.transform.TransformDirection(Vector3.forward), (transform.position - transform.parent.position).normalized);
		if (_on)
		{
			_archFade = Mathf.Lerp(_archFade, 2f, 1f * Time.deltaTime);
			if(arch)
			{
				arch.renderer.material.SetFloat("_AlphaSlide", _archFade);				
			}
		}
	}

	public void TurnOn()
	{
		transform.renderer.enabled = true;
		if(arch)
		{
			arch.renderer.enabled = true;
		}		
		_archFade = 0f;
		_on = true;
	}
}
