/*
 * Draws the board and its effects each frame. Every Tile[r,c] object shows its cell value through
 * a texture offset and pulses in scale, with a faster, larger pulse on the first selected cell.
 * Tiles in the board's lastExploded list become particles and sound, each one raises and tints the
 * liquid sprite, and the list is then cleared. Once the liquid reaches the upper height, minigame
 * success is reported a single time. Clicks and hovers are passed on to the controller's current
 * state.
 */
using UnityEngine;
using System.Text.RegularExpressions;

[System.Serializable]
public class AMIND04_MG01View
{
	private AMIND04_MG01 _context;
	
	private Transform[,] tiles;
	public Color[] colors = new Color[]{Color.black, Color.red, Color.green, Color.blue, Color.yellow, Color.cyan, Color.magenta};
	
	/// <summary>
	/// Reads the row and column from object names such as Tile[2,5], where group 1 is the row and
	/// group 2 the column.
	/// </summary>
	public static string gameObjectNameRegextPattern = @"\[(-?\d+),(-?\d+)\]";
	public Transform liquidTransform;
	/// <summary>
	/// x is the starting liquid height and y is the height that wins the minigame.
	/// </summary>
	public Vector2 liquidMinMax = new Vector2(1.0f, 1.18f);
	public float currentLiquidValue;
	public AMIND04_MG01Tile selectedA;
	public AMIND04_MG01Tile selectedB;
	private bool success = false;
	
	
	public AMIND04_MG01View(AMIND04_MG01 context)
	{
		_context = context;
		
		tiles = new Transform[_context.board.nTilesR, _context.board.nTilesC];
		
		for(int r=0; r<_context.board.nTilesR;r++)
		{
			for(int c=0; c<_context.board.nTilesC;c++)
			{
				tiles[r, c] = GameObject.Find("Tile["+r+","+c+"]").transform;
			}
		}
		
		InputManager.currentLayer.value = LayerMask.NameToLayer("MG");
		InputManager.Mouse0DownAttach(hClick);
		
		InputManager.MouseOverAttach(hOver);
		
		currentLiquidValue = liquidMinMax.x;
	}
	
	public void Update()
	{
		for(int r=0; r<_context.board.nTilesR;r++)
		{
			for(int c=0; c<_context.board.nTilesC;c++)
			{
				Transform tile = tiles[r, c];
				
				// Each value shifts the texture by an eighth; for example, value 3 gives an offset
				// of 0.375 and an emptied cell gives 0.
				tile.renderer.material.mainTextureOffset = new Vector2(_context.board.GetTile(r, c) * .125f, 0);
				Vector3 newScale = Vector3.one * .9f + Vector3.one * (Mathf.Cos(Time.time * 5 + r + c) * 0.05f);
				if(selectedA != null && selectedA.r == r && selectedA.c == c)
				{
					newScale = Vector3.one * .9f + Vector3.one * (Mathf.Cos(Time.time * 10 + r + c) * 0.1f);
				}
				// The target scale is the pulse times 10, eased in rather than set, so a change of
				// selection blends over a few frames.
				tile.localScale = Vector3.Lerp(tile.localScale, newScale * 10, 20 * Time.deltaTime);
				
			}
		}
		
		if(_context.board.lastExploded != null && _context.board.lastExploded.Count > 0)
		{			
			GameObject prefabParticle = Resources.Load("Prefabs/Particles/ParticleAMIND04_MG01") as GameObject;
			foreach(AMIND04_MG01Tile tile in _context.board.lastExploded)
			{		
				Ariel.Play("bubble_sfx", Ariel.SoundType.SFX, "AMIND04_MG01", false, true);
				GameObject newParticle = Object.Instantiate(prefabParticle, tiles[tile.r, tile.c].transform.position + (Vector3.down * .1f), Quaternion.identity) as GameObject;
				Color adjColor = colors[tile.v]/2;
				adjColor.a = 1;
				
				newParticle.GetComponent<ParticleSystem>().startColor = adjColor;
				
				// Rising from 1.0 to 1.18 at 0.002 per tile, 90 exploded tiles win the minigame.
				currentLiquidValue += .002f;
				
				Color liquidColor = liquidTransform.gameObject.GetComponent<tk2dSprite>().color;
				
				liquidColor = Color.Lerp(liquidColor, colors[tile.v] * 2, .033f);
				
				// Scales the colour so its red, green and blue sum to 1, which keeps the liquid's
				// brightness steady as colours mix.
				float adjustment = liquidColor.r + liquidColor.g + liquidColor.b;
				float safetyMul  = 1/adjustment;
				
				liquidColor *= safetyMul;
				
				if(liquidTransform != null)
				{
					liquidTransform.gameObject.GetComponent<tk2dSprite>().color = liquidColor;
				}
			}
			_context.board.lastExploded.Clear();
		}
		
		if(liquidTransform != null)
		{
			Vector3 liquidPos = liquidTransform.transform.localPosition;
			liquidTransform.transform.localPosition = Vector3.Lerp(
				liquidPos, 
				new Vector3(liquidPos.x, currentLiquidValue, liquidPos.z),
				10 * Time.deltaTime
			);
		}
		else
		{
			liquidTransform = GameObject.Find("Liquid").transform;
		}
		
		if(currentLiquidValue >= liquidMinMax.y)
		{
			Color liquidColor = liquidTransform.gameObject.GetComponent<tk2dSprite>().color;
			if(success == false)
			{
				success = true;
				LogicManager.MinigameSuccess();
				Debug.Log("SUCCESS");
			}
		}
	}
	
	public AMIND04_MG01Tile GetTileFromGameObject(GameObject go)
	{
		if(go == null)
			return null;
		
		Match colRowMatch = Regex.Match(go.name, gameObjectNameRegextPattern);
		
		if(colRowMatch.Success == false)
			return null;
		
		string rawRow = colRowMatch.Groups[1].Value;
		int row = int.Parse(rawRow);
		string rawCol = colRowMatch.Groups[2].Value;
		int col = int.Parse(rawCol);
		
		return AMIND04_MG01Tile.Create(row, col);
	}
	
	public void Destroy ()
	{
		InputManager.Mouse0DownDetach(hClick);
		
		InputManager.MouseOverDetach(hOver);
	}
	
	public void hClick (InputEventArgs e)
	{
		_context.currentState.hClick(e);
	}
	
	public void hOver (MouseOverArgs e)
	{
		_context.currentState.hOver(e);
	}
}
