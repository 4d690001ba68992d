/*
 * Acts as the resting state between moves. On entry it resets the minigame when no adjacent swap
 * can make a match, and after 0.25 seconds it moves on to the first pick.
 */
using UnityEngine;

public class AMIND04_MG01_State_STATIC : AMIND04_MG01_State {

	protected float _time;
	
	public AMIND04_MG01_State_STATIC() {
	
	}
	
	public override void Initialize(AMIND04_MG01 context)
	{
		base.Initialize(context);
		
		if(_context.board.IsStuck())
		{
			Interface._instance.ResetMinigame();
			Debug.Log("CRASHA MALEDETTO!!!");
		}
	}
	
	public override void Update () 
	{
		base.Update();
		
		_time += Time.deltaTime;
		
		if(_time < .25f)
		{
			return;
		}
		_context.ChangeState<AMIND04_MG01_State_SELECTA>();
		_time = 0;
	}
}
