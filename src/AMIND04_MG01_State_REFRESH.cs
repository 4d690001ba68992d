/*
 * Refills one board row every 0.1 seconds, top row first. After the last row it runs a fresh
 * check, so cascading matches keep refilling until none remain.
 */
using UnityEngine;

public class AMIND04_MG01_State_REFRESH : AMIND04_MG01_State {

	private int row;
	private float _time;

	public AMIND04_MG01_State_REFRESH() {
	
	}
	
	public override void Update () 
	{
		_time += Time.deltaTime;
		
		if(_time < .1f)
		{
			return;
		}
		_time = 0;
		
		base.Update();
		
		if(row < _context.board.nTilesR)
		{
			_context.board.RefreshRow(row);
			row += 1;
		}
		else
		{
			_context.ChangeState<AMIND04_MG01_State_CHECK>().Check();
		}
	}
}
