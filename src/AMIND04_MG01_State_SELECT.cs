/*
 * Base for the two picking states. A click on a tile object is turned into a board position
 * through the view and passed to Select, which stores the position and the value the cell holds
 * now. Hovering brightens the tile under the pointer when it is selectable and returns the
 * previous tile to white.
 */
using UnityEngine;

public class AMIND04_MG01_State_SELECT : AMIND04_MG01_State {
	
	public int selected;
	public int selectedR;
	public int selectedC;
	
	public AMIND04_MG01_State_SELECT() {
		
	}
	
	public virtual void Select(int r, int c)
	{
		selectedR = r;
		selectedC = c;
		selected = _context.board.GetTile(r, c);
	}
	
	protected virtual bool IsSelectable(int r, int c)
	{
		return true;
	}
	
	public override void hClick (InputEventArgs e)
	{
		if(e.hit_obj == null)
			return;
		
		AMIND04_MG01Tile tile = _context.view.GetTileFromGameObject(e.hit_obj);
		if(tile == null)
			return;
		
		if(tile != null)
		{
			Select(tile.r, tile.c);
		}
	}
	
	public override void hOver(MouseOverArgs e)
	{
		// The previous tile is reset before the selectable check, so leaving a tile always removes
		// its highlight.
		if(e.prev_over_obj != null && e.prev_over_obj.name.Contains("Tile"))
		{
			iTween.ColorTo(e.prev_over_obj, iTween.Hash("color", Color.white, "time", 0.1f));
		}
		
		AMIND04_MG01Tile tile = _context.view.GetTileFromGameObject(e.new_over_obj);
		if(tile == null)
			return;
		
		if(IsSelectable(tile.r, tile.c)== false)
			return;
		
		if(e.new_over_obj != null && e.new_over_obj.name.Contains("Tile"))
		{
			iTween.ColorTo(e.new_over_obj, iTween.Hash("color", new Color(1.5f, 1.5f, 1.5f, 1.5f), "time", 0.1f));
		}
	}
}
