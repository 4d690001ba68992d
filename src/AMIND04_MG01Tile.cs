/*
 * Holds a board position and its value. Create returns one shared instance per position from a
 * static cache, so any value passed after the first call for a position is ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class AMIND04_MG01Tile
{
	//Wrapper public vars
	public int r;
	public int c;
	public int v;
	
	public AMIND04_MG01Tile(int row, int col, int tempVal)
	{
		r = row;
		c = col;
		v = tempVal;
	}
	
	
	
	private static Dictionary<string, AMIND04_MG01Tile> cache = new Dictionary<string, AMIND04_MG01Tile>();	
	
	static public AMIND04_MG01Tile Create(int row, int col, int tempVal = 0)
	{
		string key = string.Empty + row + "," + col;
		
		if(cache.ContainsKey(key))
		{
			return cache[key];
		}
		else
		{
			AMIND04_MG01Tile newTile = new AMIND04_MG01Tile(row, col, tempVal);
			
			cache[key] = newTile;
			
			return newTile;
		}
	}
}
