/*
 * Runs one match pass and returns whether anything matched; on a match it moves to the refill
 * state, and otherwise to the static state.
 */
using UnityEngine;

public class AMIND04_MG01_State_CHECK : AMIND04_MG01_State {
	
	public AMIND04_MG01_State_CHECK() {
		
	}
	
	public bool Check ()
	{
		if(_context.board.Check())
		{
			_context.ChangeState<AMIND04_MG01_State_REFRESH>();
			return true;
		}
		
		_context.ChangeState<AMIND04_MG01_State_STATIC>();
		return false;
	}
}
