/*
 * Runs child states side by side. StateEnter enters them all, and StateExcute steps unfinished
 * ones while exiting and dropping finished ones. The container counts as complete when no
 * unfinished child remains, including when the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleStateConcurrentContainer : IBattleState
{
	public List<IBattleState> StateList = new List<IBattleState>();

	public virtual void StateEnter() {
		for(int i = 0; i < StateList.Count; ++i)
			StateList[i].StateEnter();
	}
	
	public virtual void StateExit() {
		for(int i = 0; i < StateList.Count; ++i)
			StateList[i].StateExit();
		StateList.Clear();
	}
	
	public virtual void StateExcute() {
		for(int i = 0; i < StateList.Count; ++i)
		{
			if(!StateList[i].bComplete)
				StateList[i].StateExcute();
			else
			{
				StateList[i].StateExit();
				// Decrementing i makes the loop revisit the index that the next child has shifted
				// into.
				StateList.RemoveAt(i--);
			}
		}
	}
	
	public virtual bool bComplete
	{
		get {
			for(int i = 0; i < StateList.Count; ++i)
			{
				if(!StateList[i].bComplete)
					return false;
			}
			return true;
		}
	}
	
	public virtual BattleStateStatus StateStatus {
		get { return BattleStateStatus.None; }
	}
}
