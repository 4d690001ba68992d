/*
 * Leaves on its first update for the static state, which checks for a stuck board on entry.
 */
using UnityEngine;

public class AMIND04_MG01_State_BEGIN : AMIND04_MG01_State {
	
	public AMIND04_MG01_State_BEGIN() {
		
	}
	
	public override void Update () 
	{
		base.Update();
		_context.ChangeState<AMIND04_MG01_State_STATIC>();
	}
}
