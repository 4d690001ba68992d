/*
 * Animates one tile in a grid of falling tiles. Each frame, Update eases the tile toward its
 * column, its current row and a target scale. At the tile's own interval it lowers the row by 0.2,
 * and it wraps the tile back to the top once the row reaches 0.21 or less. The random texture
 * offset picked at construction is the tile's idle look. The other methods swap that offset, tint
 * the material or change the scale that Update eases toward.
 */
using System;
using UnityEngine;

[Serializable]
public class AMIND09_MG01Tile
{
	public Transform transform;
	public float freq; 
	public bool matched;
	public bool hacked;
	public int connectedIndex = -1;
	private Vector2 textureOffset;
	private float time;
	private float col;
	private float row;
	private Vector3 targetScale = Vector3.one*8;
	
	public AMIND09_MG01Tile(Transform t)
	{
		this.transform = t;
		// Random.Range with int bounds excludes the upper bound, so x is one of 0, 0.125 … 0.875
		// and y one of 0.5 … 0.875.
		textureOffset = new Vector2(
		                    UnityEngine.Random.Range(0,8)*0.125f,
		                    UnityEngine.Random.Range(4,8)*0.125f
		);
		
		transform.renderer.material.SetTextureOffset("_MainTex", textureOffset);
		// Seconds between row steps grow with the tile's x position; for example, x = 0.4 gives 1
		// + 0.4 × 2.5 = 2 seconds.
		freq = 1 + (transform.localPosition.x*2.5f);
		col = transform.localPosition.x;
		row = transform.localPosition.y;
	}

	public void Update()
	{
		transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(col,row,0), 10*Time.deltaTime);
		transform.localScale = Vector3.Lerp(transform.localScale, targetScale, 10*Time.deltaTime);
		// The row runs 1 → 0.8 → 0.6 → 0.4 → ~0.2, and the 0.21 margin absorbs float drift from
		// repeated subtraction. The snap to y = 1.2 makes the tile ease down from above the top
		// row.
		if(row<=0.21f)
		{
			row=1;
			transform.localPosition = new Vector3(transform.localPosition.x, 1.2f,0);
		}
		
		time+=Time.deltaTime;
		if(time < freq)
			return;
		time=0;
		row-=0.2f;
	}
	
	public void SetConnectedIndex(int index)
	{
		connectedIndex = index;
		transform.renderer.material.color = Color.green;
	}
	
	public void TurnOn()
	{
		transform.renderer.material.SetTextureOffset("_MainTex", new Vector2(connectedIndex*0.125f,0.25f));
	}
	
	public void TurnOff()
	{
		transform.renderer.material.SetTextureOffset("_MainTex", textureOffset);
	}
	
	public void Rollover()
	{
		targetScale = Vector3.one * 12;
	}
	
	public void Rollout()
	{
		targetScale = Vector3.one * 8;
	}
	
	public void Matched()
	{
		matched = true;
		transform.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.875f, 0.25f));
		transform.renderer.material.color = Color.red;
	}

	public void HackFX()
	{
		hacked = true;
		// This has to be called every frame because it drives the shared timer. Each tick adds
		// 0.125 on both axes to the stored idle offset, so a later TurnOff shows the shifted
		// offset.
		freq = 0.1f + (transform.localPosition.x*0.3f);
		
		time+=Time.deltaTime;
		if(time < freq)
			return;
		time=0;
		transform.renderer.material.SetTextureOffset("_MainTex", (textureOffset+=(Vector2.one*0.125f)));
		transform.renderer.material.color = Color.red;
	}
	
}
