/*
 * Runs a match-three minigame on a 6 by 6 grid of tile values 1 to 6, with 0 marking an emptied
 * cell. The component owns the board data, the view that draws it and a current state object. Each
 * frame it updates the state and then the view, and the states move the game on by calling
 * ChangeState. The board finds runs of three or more in rows and columns, zeroes them and records
 * them in lastExploded for the view. It refills emptied cells from a fixed per-column queue and
 * can test whether any adjacent swap is left.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class AMIND04_MG01 : MonoBehaviour {
	
	public AMIND04_MG01Board board;
	public AMIND04_MG01_State currentState;
	public AMIND04_MG01View view;
	private bool success = false;

	void Start () {	
		board.Initialize();
		board.Log();
		
		// The state is set before the view exists because the view's click and hover handlers
		// forward to currentState, so a state must already be in place when they are attached.
		ChangeState<AMIND04_MG01_State_BEGIN>();
		view = new AMIND04_MG01View(this);
	}
	
	void Update () 
	{
		InputManager.currentLayer.value = LayerMask.NameToLayer("MG");
		UpdateState();
		view.Update();
		
	}
	
	void OnDestroy() {
		view.Destroy();
	}
	
	void OnDisable () {
		view.Destroy();
	}
	
	public T ChangeState<T> () where T : AMIND04_MG01_State 
	{
		if (currentState != null) 
		{
			currentState.Destroy();
		}
		// Each state is built through its parameterless constructor and only gets the context in
		// Initialize, so state constructors cannot use _context.
		currentState = System.Activator.CreateInstance(typeof(T)) as T;
		currentState.Initialize(this);
		return (T) currentState;
	}
	
	private void UpdateState () 
	{
		if (currentState != null) 
		{
			currentState.Update();
		}
	}
	
}

[System.Serializable]
public class AMIND04_MG01Board
{
	private int[,] tiles;
	private int[,] queue;
	
	public int nTilesR = 6;
	public int nTilesC = 6;
	public int nTileToMatch = 3;
	
	private List<AMIND04_MG01Tile> _candidates = new List<AMIND04_MG01Tile>();
	private int _lastVal;
	public List<AMIND04_MG01Tile> lastExploded = new List<AMIND04_MG01Tile>();
	
	public void Initialize()
	{
		queue = new int[,]{{5,4,2,4,4,6},
		{3,4,1,4,5,1},
		{2,5,2,3,2,5},
		{3,1,2,2,5,4},
		{4,4,4,3,3,3},
		{1,4,3,2,2,5},
		{1,6,6,3,4,6},
		{5,6,2,5,2,6},
		{6,5,6,6,5,1},
		{1,3,1,1,6,4},
		{4,6,3,2,1,2},
		{2,3,5,6,2,5},
		{4,4,3,5,4,5},
		{1,2,1,1,4,6},
		{2,5,5,3,1,3},
		{3,6,2,3,6,4},
		{1,4,3,5,2,6},
		{1,6,1,5,1,1},
		{4,6,2,4,4,5},
		{6,1,1,2,6,6},
		{2,4,4,6,2,3},
		{3,2,3,3,5,4},
		{3,6,5,1,1,6},
		{6,1,5,6,2,6},
		{5,4,2,4,4,5},
		{3,4,1,1,5,1},
		{2,5,2,3,2,5},
		{3,1,2,2,5,4},
		{4,4,4,3,1,3},
		{1,4,3,2,2,5},
		{1,6,6,3,4,6},
		{5,6,2,5,2,6},
		{6,5,5,6,5,1},
		{1,3,1,1,6,4},
		{4,6,3,2,1,2},
		{2,3,5,6,2,5}};
		tiles = new int[,]{{1,5,3,2,4,1},{1,1,2,5,3,5},{2,5,3,3,1,3},{4,4,2,2,4,6},{6,2,1,3,4,6},{2,3,4,3,6,5}};
		
		// Counts how many tiles of each value exist across the board and the whole queue and logs
		// the counts; a value above 6 would fall outside this array.
		int[] totals = new int[7];
		for(int c=0; c<nTilesC; c++)
		{
			for(int r=0; r<nTilesR; r++)
			{
				totals[tiles[r, c]]++;
			}
		}
		for(int c=0; c<nTilesC; c++)
		{
			for(int r=0; r<queue.GetLength(0); r++)
			{
				totals[queue[r, c]]++;
			}
		}
		for(int val=1; val<7; val++)
		{
			Debug.Log(""+val+":"+totals[val]);
		}
	}
	
	public bool Check()
	{
		bool match = false;				
		
		_candidates = new List<AMIND04_MG01Tile>();
		for(int ir=0; ir<nTilesR; ir++)
		{
			// Reset at the start of every row and column so a run never continues from one line
			// into the next.
			_lastVal = -1;
			for(int ic=0; ic<nTilesC; ic++)
			{	
				match |= CheckStep(ir, ic, 0);	
			}
		}

		for(int ic=0; ic<nTilesC; ic++)
		{
			_lastVal = -1;
			for(int ir=0; ir<nTilesR; ir++)
			{	
				match |= CheckStep(ir, ic, 1);	
			}
		}
		
		// Cleared only after both passes, so a cell shared by a row and a column run counts in both.
		foreach(AMIND04_MG01Tile tile in lastExploded)
		{
			SetTile(tile.r, tile.c, 0);
		}
	
		return match;
	}
	
	/// <summary>
	/// Adds the cell to the current run when it equals the previous cell, and otherwise starts a
	/// new run. Once the run reaches nTileToMatch, it also takes in the equal cells further along
	/// the line, records the whole run in lastExploded and starts over. Example: the row
	/// 4,4,4,4,1,2 triggers at column 2, the forward scan adds column 3, and the four cells are
	/// recorded once.
	/// </summary>
	public bool CheckStep(int r, int c, int dir)
	{
		bool match = false;
		
		int val = GetTile(r, c);
		
		if(val == _lastVal)
		{
			_candidates.Add(new AMIND04_MG01Tile(r,c,val));
		}
		else
		{
			_candidates = new List<AMIND04_MG01Tile>();
			_candidates.Add(new AMIND04_MG01Tile(r,c,val));
		}
			
		
		if(_candidates.Count >= nTileToMatch)
		{
			if(dir == 0)
			{
				for(int ix=c+1;ix<nTilesC;ix++)
				{
					if(GetTile(r,ix) == _lastVal) {
						_candidates.Add(new AMIND04_MG01Tile(r,ix,_lastVal));
					}
					else {
						break;
					}
				}
			}
			else
			{
				for(int ix=r+1;ix<nTilesR;ix++)
				{
					if(GetTile(ix,c) == _lastVal) {
						_candidates.Add(new AMIND04_MG01Tile(ix,c,_lastVal));
					}
					else {
						break;
					}
				}
			}
			
			lastExploded.AddRange(new List<AMIND04_MG01Tile>(_candidates.ToArray()));
			
			_candidates = new List<AMIND04_MG01Tile>();
			match = true;
		}
		
		_lastVal = val;
		
		return match;
	}
	
	/// <summary>
	/// Runs the same scan as Check but records and clears nothing, so the board is untouched and
	/// only the returned flag matters.
	/// </summary>
	public bool CheckDryRun()
	{
		bool match = false;
		
		_candidates = new List<AMIND04_MG01Tile>();
		for(int ir=0; ir<nTilesR; ir++)
		{
			_lastVal = -1;
			for(int ic=0; ic<nTilesC; ic++)
			{	
				match |= CheckDryRunStep(ir, ic, 0);	
			}
		}

		for(int ic=0; ic<nTilesC; ic++)
		{
			_lastVal = -1;
			for(int ir=0; ir<nTilesR; ir++)
			{	
				match |= CheckDryRunStep(ir, ic, 1);	
			}
		}
		return match;
	}
	
	public bool CheckDryRunStep(int r, int c, int dir)
	{
		bool match = false;
		
		int val = GetTile(r, c);
		
		if(val == _lastVal)
		{
			_candidates.Add(new AMIND04_MG01Tile(r,c,val));
		}
		else
		{
			_candidates = new List<AMIND04_MG01Tile>();
			_candidates.Add(new AMIND04_MG01Tile(r,c,val));
		}
		
		
		if(_candidates.Count >= nTileToMatch)
		{
			if(dir == 0)
			{
				for(int ix=c;ix<nTilesC;ix++)
				{
					if(GetTile(r,ix) == _lastVal) {
						_candidates.Add(new AMIND04_MG01Tile(r,ix,_lastVal));
					}
					else {
						break;
					}
				}
			}
			else
			{
				for(int ix=r;ix<nTilesR;ix++)
				{
					if(GetTile(ix,c) == _lastVal) {
						_candidates.Add(new AMIND04_MG01Tile(ix,c,_lastVal));
					}
					else {
						break;
					}
				}
			}
			
			_candidates = new List<AMIND04_MG01Tile>();
			match = true;
		}
		
		_lastVal = val;
		
		return match;
	}
	
	/// <summary>
	/// Refills every empty cell of one row by shifting its column down one step and drawing a new
	/// tile into row 0. Rows must be refilled from 0 downward, because refilling a lower row first
	/// would drag the empty cell above it down again. Example: a column empty at rows 2 and 3 is
	/// filled by RefreshRow(2) and then RefreshRow(3).
	/// </summary>
	public void RefreshRow (int row)
	{
		for(int ic=0;ic<nTilesC;ic++)
		{
			if(GetTile(row, ic) == 0)
			{
				//shift the tiles above down by one row
				for(int ir=row; ir>0;ir--)
				{
					SetTile(ir, ic, GetTile(ir-1, ic));
				}
				
				//get a new tile
				SetTile(0, ic, GetFromQueue(ic));
			}
		}
	}
	
	/// <summary>
	/// Pops the column's last queue entry, shifts the rest toward the end and writes 0 into row 0,
	/// so once all 36 entries of a column are drawn it hands out only 0.
	/// </summary>
	protected int GetFromQueue(int col)
	{
		int lastTileIndex = queue.GetLength(0) - 1;
		int newTile = queue[lastTileIndex, col];
		
		for(int ix=lastTileIndex; ix>0; ix--)
		{
			queue[ix, col] = queue[ix-1, col];
		}
		queue[0, col] = 0;
		
		return newTile;
	}
	
	public void Log()
	{
		string stuff = string.Empty;
		for(int ir=0;ir<nTilesR;ir++)
		{
			for(int ic=0;ic<nTilesC;ic++)
			{
				stuff+="["+tiles[ir,ic]+"]";
			}
			stuff += "\n";
		}
		Debug.Log(stuff);
	}
	
	/// <summary>
	/// Tries every adjacent swap from every cell, each pair in both directions. The break leaves
	/// only the column loop of the current row, but stuck stays false once any swap matches.
	/// </summary>
	public bool IsStuck()
	{
		bool stuck = true;		
		for(int r=0;r<nTilesR;r++)
		{
			for(int c=0;c<nTilesC;c++)
			{
				
				if(r>0)
				{
					if(CheckSwap(r, c, r-1, c)) {
						stuck = false;
						break;
					}
				}
				if(r<nTilesR-1)
				{
					if(CheckSwap(r, c, r+1, c)) {
						stuck = false;
						break;
					}
				}
				if(c>0)
				{
					if(CheckSwap(r, c, r, c-1)) {
						stuck = false;
						break;
					}
				}
				if(c<nTilesC-1)
				{
					if(CheckSwap(r, c, r, c+1)) {
						stuck = false;
						break;
					}
				}
			}
		}
		
		return stuck;
	}
	
	/// <summary>
	/// Swaps the two cells, tests with CheckDryRun, and restores them, so the board is left unchanged.
	/// </summary>
	public bool CheckSwap(int ar, int ac, int br, int bc)
	{
		int aa = tiles[ar, ac];
		int bb = tiles[br, bc];
		
		
		SetTile(ar, ac, bb);
		SetTile(br, bc, aa);
		
		bool localsuccess = CheckDryRun();
		
		SetTile(ar, ac, aa);
		SetTile(br, bc, bb);
		
		return localsuccess;
	}
	
	public int GetTile(int r, int c)
	{
		return tiles[r, c];
	}
	
	public void SetTile(int r, int c, int val)
	{
		tiles[r, c] = val;
	}
};

/// <summary>
/// Base for the minigame states. Each state gets its context in Initialize, is driven by Update
/// each frame and receives the clicks and hovers forwarded by the view; Destroy runs when
/// ChangeState replaces it.
/// </summary>
public class AMIND04_MG01_State {

	protected AMIND04_MG01 _context;

	public AMIND04_MG01_State() {
	
	}

	public virtual void Initialize (AMIND04_MG01 context) 
	{
		_context = context;
	}

	public virtual void Update () {
	
	}
	
	public virtual void Destroy ()
	{
		
	}
	
	public virtual void hClick (InputEventArgs e)
	{
		
	}
	
	public virtual void hOver (MouseOverArgs e)
	{
	
	}
	 
}
