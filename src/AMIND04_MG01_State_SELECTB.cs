/*
 * Handles the second pick: a cell next to the first pick starts the swap, and any other cell
 * becomes a new first pick.
 */
using UnityEngine;

public class AMIND04_MG01_State_SELECTB : AMIND04_MG01_State_SELECT {
	
	public AMIND04_MG01_State_SELECT selectedA;
	
	public AMIND04_MG01_State_SELECTB() {
		
	}
	
	public override void Select(int r, int c)
	{
		if(IsSelectable(r, c))
		{
			base.Select(r, c);
			
			AMIND04_MG01_State_SWITCH nextState = _context.ChangeState<AMIND04_MG01_State_SWITCH>();
			nextState.SwitchFirstStep(selectedA, this);
		}
		else
		{
			AMIND04_MG01_State_SELECTA nextState = _context.ChangeState<AMIND04_MG01_State_SELECTA>();
			nextState.Select(r, c);
		}
	}
	
	protected override bool IsSelectable(int r, int c)
	{
		//Euclidean distance check
		float dis = Mathf.Sqrt
		(
				Mathf.Pow(r - selectedA.selectedR, 2) +
				Mathf.Pow(c - selectedA.selectedC, 2)
		);
		// Orthogonal neighbours give 1 and the first cell itself gives 0, so both pass; a diagonal
		// gives about 1.41 and is refused.
		return dis <= 1;
	}
}
