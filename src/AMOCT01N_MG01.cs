/*
 * Runs a 3x3 sliding-tile puzzle. Start assigns each tile its solved row and column, builds
 * neighbour lists and scrambles the board with 60 random moves of the hole, then attaches click
 * and hover handlers. Each tile is a serializable data object whose Update the controller calls
 * every frame, easing the tile toward its grid position and flash level. A click moves a tile only
 * when one of its neighbours is the hole; the two swap grid coordinates and every neighbour list
 * is rebuilt. Success is reported once, on the first frame in which every tile, hole included,
 * sits on its original cell.
 */
using System;
using UnityEngine;

public class AMOCT01N_MG01 : MonoBehaviour
{
    // Tiles sono solo i pezzi del puzzle, per il resto è una scacchiera di nxn
    public AMOCT01N_MG01Tile[] tiles;
    public Material tileMaterial;
    
    private bool successdone;
    
    // Start is called first
    public void Start()
    {
        Initialize();

		InputManager.currentLayer.value = LayerMask.NameToLayer("MG");
        InputManager.Mouse0DownAttach(hClick);
        InputManager.MouseOverAttach(hOver);
    }
    
    // update is automatically called every frame
    public void Update()
    {
        bool allIsOk = true;
        
		// Re-applies the MG input layer every frame, not only in Start.
		InputManager.currentLayer.value = LayerMask.NameToLayer("MG");

        foreach (AMOCT01N_MG01Tile tile in this.tiles)
        {
            tile.Update();
            if(!tile.isOk)
                allIsOk = false;
        }
        
        if (allIsOk && !successdone)
        {
            this.successdone = true;
            LogicManager.MinigameSuccess();
        }
    }
    
    public void OnDestroy()
    {
        InputManager.Mouse0DownDetach(hClick);
        InputManager.MouseOverDetach(hOver);
    }
    
    public void Initialize(){
        
        int toset = 0;

        // Tiles take cells in row-major order, so array index i becomes row i / 3 and column i %
        // 3; for example, tiles[5] starts at r=1, c=2.
        for (int r = 0; r < 3; ++r)
        {
            for (int c = 0; c < 3; ++c)
            {
                if(toset  < this.tiles.Length)
                    tiles[toset].Initialize(this, r,  c );
                toset ++;
            }
        }

        // Give each tile its neighbours
        UpdateNeighbours(  );

        // Mess up to get a random puzzle
        MessUp(60);
        
    }
    
    private void MessUp(int mul){
        AMOCT01N_MG01Tile hole = null;

        // Takes the last tile flagged isHole; shuffling moves only this tile.
        foreach (AMOCT01N_MG01Tile tile in tiles){
            if(tile.isHole){
                hole = tile;
            }
        }
        // Swap with neighbours mul times
        for (int i = 0; i < mul; ++i)
            hole.Switch( hole.GetRandomNeighbour() );

        // Sync the neighbours
        UpdateNeighbours(  );
    }

    /// <summary>
    /// Linear search over current coordinates; returns null when no tile occupies the cell.
    /// </summary>
    public AMOCT01N_MG01Tile GetTile(int r, int c)
    {
        foreach (AMOCT01N_MG01Tile tile in tiles)
        {
            if (tile.r == r && tile.c == c)
            {
                return tile;
            }
        }
        
        return null;
    }
    
    /// <summary>
    /// Matches the transform's exact name and returns the first match, or null.
    /// </summary>
    public AMOCT01N_MG01Tile GetTile(string name)
    {
        foreach (AMOCT01N_MG01Tile tile in tiles)
        {
            if (tile.transform.name == name)
            {
                return tile;
            }
        }
        
        return null;
    }
    
    public void UpdateNeighbours()
    {
        foreach (AMOCT01N_MG01Tile tile in tiles)
        {
            tile.UpdateNeighbours();
        }
    }

    public void hClick(InputEventArgs e){
        if (e.hit_obj == null)
            return;

        // Check if user clicked on a tile
        if (!e.hit_obj.name.Contains("Tile"))
            return;

        AMOCT01N_MG01Tile tile = GetTile(e.hit_obj.name);

        // No tile found
        if (tile == null)
            return;

        tile.Move();
    }

    public void hOver(MouseOverArgs e){
        // Remove old highlight
        if (e.prev_over_obj != null && e.prev_over_obj.name.Contains("Tile"))
        {
            AMOCT01N_MG01Tile tile = GetTile(e.prev_over_obj.name);
            if (tile != null)
            {
                tile.Rollout();
            }
        }
        
        // Highlight clickable tile
        if (e.new_over_obj != null && e.new_over_obj.name.Contains("Tile"))
        {
            AMOCT01N_MG01Tile tile = GetTile(e.new_over_obj.name);
            if (tile != null)
            {
                tile.Rollover();
            }
        }
    }
}

[Serializable]
public class AMOCT01N_MG01Tile
{
    public Transform transform;
    public int ID;

    /// <summary>
    /// Marks the empty cell. Clicking the hole does nothing, because none of its neighbours is a
    /// hole; it moves only when a neighbour swaps into it.
    /// </summary>
    public bool isHole;

    public int r;
    public int c;
    
    private AMOCT01N_MG01 _context;
    private System.Collections.Generic.List<AMOCT01N_MG01Tile> _neighbours;


    /// <summary>
    /// Solved cell recorded by Initialize; isOk compares the live r and c against it.
    /// </summary>
    private int _originalR;
    private int _originalC;

    private float _flashTarget;
    private float _flash;

    
    public bool isOk
    {
        get { return this.r == this._originalR && this.c == this._originalC; }
    }
    
    public void Initialize(AMOCT01N_MG01 context_, int r_, int c_  ){
        this._context = context_;

        this.r = this._originalR = r_;
        this.c = this._originalC = c_;

    }

    public void SetMaterial(Material material)
    {
        this.transform.renderer.material = material;
        
        // Offset UVs
        Vector2 uvOffset = this.transform.gameObject.GetComponent<tk2dSprite>().GetUvs()[0];
        this.transform.renderer.material.SetFloat("_OffsetX", uvOffset.x);
        this.transform.renderer.material.SetFloat("_OffsetY", uvOffset.y);
    }

    /// <summary>
    /// Looks up orthogonal neighbours in up, left, down, right order, skipping sides that fall off
    /// the 3x3 grid, so a corner gets 2, an edge 3 and the centre 4.
    /// </summary>
    public void UpdateNeighbours()
    {
        this._neighbours = new System.Collections.Generic.List<AMOCT01N_MG01Tile>();
        
        if(r>0)
            _neighbours.Add(this._context.GetTile(this.r-1, this.c));
        if(c>0)
            _neighbours.Add(this._context.GetTile(this.r, this.c-1));
        if(r<2)
            _neighbours.Add(this._context.GetTile(this.r+1, this.c));
        if(c<2)
            _neighbours.Add(this._context.GetTile(this.r, this.c+1));

    }
    
    public AMOCT01N_MG01Tile GetRandomNeighbour()
    {
        if (this._neighbours == null)
        {
            return null;
        }
        
        // Integer Random.Range excludes its maximum, so every listed neighbour is a possible pick.
        return this._neighbours[UnityEngine.Random.Range(0, this._neighbours.Count)];
    }

    /// <summary>
    /// Swaps grid coordinates only; the transforms catch up over the next frames through Update's
    /// lerp.
    /// </summary>
    public void Switch(AMOCT01N_MG01Tile otherTile)
    {
        int r = this.r;
        int c = this.c;

        this.r = otherTile.r;
        this.c = otherTile.c;
        otherTile.r = r;
        otherTile.c = c;

        this._context.UpdateNeighbours();
    }
    
    /// <summary>
    /// Returns the neighbouring hole this tile can slide into, or null when it is not next to the
    /// hole or its neighbours were never built.
    /// </summary>
    public AMOCT01N_MG01Tile CanMove()
    {
        if (this._neighbours == null)
        {
            return null;
        }

        foreach (AMOCT01N_MG01Tile tile in this._neighbours)
        {
            if (tile.isHole)
                return tile;
        }
        
        return null;
    }

	public void Move()
    {
        AMOCT01N_MG01Tile hole = CanMove();

        if(hole == null)
            return;

        this.Switch(hole);
    }

    public void Rollout()
    {
        this._flashTarget = 0f;
    }

    /// <summary>
    /// Only tiles that can move light up on hover.
    /// </summary>
    public void Rollover()
    {
        if (this.CanMove() != null)
        {
            this._flashTarget = 1f;
        }
    }

    public void Update()
    {
        // The target puts column to the right and row downward, scaled by 1/3.14, so r=1, c=2
        // gives (0.64, -0.32, 0); lerping by 10 times deltaTime closes about a sixth of the gap
        // per frame at 60 fps.
        transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(c, -r, 0) / 3.14f, 10.0f * Time.deltaTime);
        
        // Flash eases the same way toward 0 or 1 and is written to the material's _Flash float
        // each frame.
        _flash = Mathf.Lerp(_flash, _flashTarget, 10.0f * Time.deltaTime);
        transform.renderer.material.SetFloat("_Flash", _flash);
    }
}
