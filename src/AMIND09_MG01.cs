/*
 * Runs a memory pairs game over the children of tilesContainer, each wrapped in an
 * AMIND09_MG01Tile. InitPairs gives each of nSymbols symbol indices to two random tiles. Two
 * clicks flip tiles open, and the next click, wherever it lands, resolves them by turning both off
 * or marking them matched and is then consumed. Once nMatched reaches nSymbols, Update plays the
 * hack effect on every tile each frame and reports success after 2 s.
 */
using UnityEngine;
using System.Collections.Generic;

public class AMIND09_MG01 : MonoBehaviour
{
    public Transform tilesContainer;
    public List<AMIND09_MG01Tile> tiles = new List<AMIND09_MG01Tile>();

    public int nSymbols = 7;

    private int nMatched = 0;
    private int turn = 0;
    private AMIND09_MG01Tile tileA;
    private AMIND09_MG01Tile tileB;
    private float _hackFxTime = 0;
    private bool success;


    public void Start()
    {
        foreach (Transform t in tilesContainer) {
            tiles.Add(new AMIND09_MG01Tile(t));
        }

        InitPairs();

        InputManager.currentLayer.value = LayerMask.NameToLayer("MG");
        InputManager.Mouse0DownAttach(OnClick);
        InputManager.MouseOverAttach(OnOver);
    }

    /// <summary>
    /// i / 2 hands each symbol index to two tiles; with nSymbols at 7, i = 12 and 13 both get 6.
    /// This needs at least nSymbols * 2 tiles: with fewer, freeTiles empties and the indexing
    /// throws.
    /// </summary>
    void InitPairs()
    {
        List<AMIND09_MG01Tile> freeTiles = new List<AMIND09_MG01Tile>(tiles.ToArray());
        for (int i = 0; i < nSymbols * 2; i++)
        {
            int index = Random.Range(0, freeTiles.Count);
            freeTiles[index].SetConnectedIndex(i / 2);
            freeTiles.Remove(freeTiles[index]);
        }
    }
    
    public void Update()
    {
        foreach (AMIND09_MG01Tile t in tiles)
            t.Update();

        if (nMatched >= nSymbols)
        {
            foreach (AMIND09_MG01Tile t in tiles)
                t.HackFX();

            _hackFxTime += Time.deltaTime;

            // The success flag limits MinigameSuccess to one call while the effect keeps running.
            if (_hackFxTime > 2f && !success)
            {
                success = true;
                LogicManager.MinigameSuccess();
            }
        }
    }

    private void OnDestroy()
    {
        InputManager.Mouse0DownDetach(OnClick);
        InputManager.MouseOverDetach(OnOver);
    }

    #region Input handling
    void OnClick(InputEventArgs e)
    {
        if (turn == 2)
        {
            if (tileA.connectedIndex != tileB.connectedIndex)
            {
                tileA.TurnOff();
                tileB.TurnOff();
            }
            else
            {
                tileA.Matched();
                tileB.Matched();
                nMatched ++;
            }

            turn = 0;
            return;
        }

        AMIND09_MG01Tile tile = GetTileFromGO(e.hit_obj);

        if (tile == null)
            return;

        // Tiles with a negative connectedIndex, matched tiles and a repeat click on tileA are
        // ignored without advancing the turn.
        if (tile.connectedIndex < 0)
            return;

        if (tile.matched)
            return;

        if (turn == 1 && tile == tileA)
            return;


            switch (turn)
        {
            case 0:
                tileA = tile;
                tile.TurnOn();
                turn ++;
                break;

            case 1:
                tileB = tile;
                tile.TurnOn();
                turn ++;
                break;
        }
    }

    void OnOver(MouseOverArgs e)
    {
        AMIND09_MG01Tile tileOver = GetTileFromGO(e.new_over_obj);
        AMIND09_MG01Tile tileOut = GetTileFromGO(e.prev_over_obj);

        if (tileOver != null)
            tileOver.Rollover();
        
        if (tileOut != null)
            tileOut.Rollout();
    }
#endregion


    #region aux methods
    private AMIND09_MG01Tile GetTileFromGO(GameObject go)
    {
        if (go == null)
            return null;

        foreach (AMIND09_MG01Tile t in tiles)
        {
            if (t.transform.gameObject == go)
                return t;
        }

        return null;
    }
    #endregion
}
