/*
 * Runs child states one after another. Only the current child is entered, stepped and exited. When
 * a StateExcute finds it finished, that call exits it and enters the next, which then first steps
 * on the following call.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleStateSerialContainer : IBattleState
{
	public List<IBattleState> StateList = new List<IBattleState>();
	protected int m_currentState;

	public virtual void StateEnter()
	{
		m_currentState = 0;
		if(StateList.Count > 0)
			StateList[0].StateEnter();
	}
	
	public virtual void StateExit()
	{
		// Children already passed were exited when they finished, so only the current one needs
		// exiting.
		if(!bComplete)
			StateList[m_currentState].StateExit();
	}
	
	public virtual void StateExcute()
	{
		if(StateList[m_currentState].bComplete)
		{
			StateList[m_currentState].StateExit();
			++m_currentState;
			if(!bComplete) 
				StateList[m_currentState].StateEnter();
		}
		else
		{
			StateList[m_currentState].StateExcute();
		}
	}
	
	public virtual bool bComplete {
		get { return m_currentState >= StateList.Count; }
	}
	
	public virtual BattleStateStatus StateStatus {
		get { return BattleStateStatus.None; }
	}
}
