/*
 * Swaps the two picked cells at once and waits half a second so the swap is seen, then checks the
 * board. Without a match, both cells get back the values stored at selection. The selection
 * highlight is cleared either way.
 */
using UnityEngine;

public class AMIND04_MG01_State_SWITCH : AMIND04_MG01_State {

	public AMIND04_MG01_State_SELECT tileA;
	public AMIND04_MG01_State_SELECT tileB;
	
	private float _time;
	
	public AMIND04_MG01_State_SWITCH() {
	
	}
	
	public override void Update () 
	{
		_time += Time.deltaTime;
		
		if(_time < .5f)
		{
			return;
		}
		SwitchSecondStep(tileA, tileB);

	}
	
	public void SwitchFirstStep (AMIND04_MG01_State_SELECT selectA, AMIND04_MG01_State_SELECT selectB)
	{
		tileA = selectA;
		tileB = selectB;
		
		_context.board.SetTile(selectA.selectedR, selectA.selectedC, selectB.selected);
		_context.board.SetTile(selectB.selectedR, selectB.selectedC, selectA.selected);
	}
	
	public void SwitchSecondStep (AMIND04_MG01_State_SELECT selectA, AMIND04_MG01_State_SELECT selectB)
	{
		// ChangeState replaces this state here, so this is its last step; the restore uses the
		// passed-in picks and still works.
		if(_context.ChangeState<AMIND04_MG01_State_CHECK>().Check() == false)
		{
			_context.board.SetTile(selectA.selectedR, selectA.selectedC, selectA.selected);
			_context.board.SetTile(selectB.selectedR, selectB.selectedC, selectB.selected);
			_context.board.Log();
		}
		_context.view.selectedA = null;
	}
}
