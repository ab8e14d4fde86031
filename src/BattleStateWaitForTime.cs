/*
 * Counts fixed intervals of battle time. Tick fires on the first StateExcute and again on the call
 * after each interval ends, and the state completes once RepeatTimes intervals have passed.
 */
using UnityEngine;

public class BattleStateWaitForTime : IBattleState 
{
	public float WaitTime;
	public int RepeatTimes = 1;
	
	protected float m_timer;
	protected int m_counter;
	bool m_shouldTick;
	protected bool IgnoreBattleSpeed;

	public BattleStateWaitForTime()
	{
	}

	public virtual void StateEnter() {
		m_timer = 0f;
		m_counter = 0;
		m_shouldTick = true;
	}
	
	public virtual void StateExcute() {
		if(m_shouldTick)
		{
			m_shouldTick = false;
			Tick();
		}
		
		if(IgnoreBattleSpeed)
			m_timer += Time.deltaTime;
		else
			m_timer += Time.deltaTime * BattleLogic.BattleSpeed;
		if(m_timer > WaitTime)
		{
			++m_counter;
			// Subtracting keeps the overshoot: WaitTime 0.5, BattleSpeed 2 and a 0.3 s frame give
			// 0.6, which counts once and carries 0.1.
			m_timer -= WaitTime;
			m_shouldTick = true;
		}
	}
	
	protected virtual void Tick() {
	}
	
	public virtual void StateExit() {
	}
	
	public virtual bool bComplete {
		get { return m_counter >= RepeatTimes; }
	}
	
	public virtual BattleStateStatus StateStatus {
		get { return BattleStateStatus.None; }
	}
}
