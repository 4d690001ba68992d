/*
 * Records the first pick, hands itself to a new second-pick state and marks the cell in the view
 * for the stronger pulse.
 */
using UnityEngine;

public class AMIND04_MG01_State_SELECTA : AMIND04_MG01_State_SELECT {
	
	public AMIND04_MG01_State_SELECTA() {
		
	}
	
	public override void Select(int r, int c)
	{
		base.Select(r, c);
		
		AMIND04_MG01_State_SELECTB nextState = _context.ChangeState<AMIND04_MG01_State_SELECTB>();
		nextState.selectedA = this;
		
		_context.view.selectedA = AMIND04_MG01Tile.Create(r, c, 0);
	}
}
