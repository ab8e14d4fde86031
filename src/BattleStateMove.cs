/*
 * Moves an actor in a straight line between two local positions at a fixed speed, using unscaled
 * frame time, and sets it exactly at the end on StateExit.
 */
using UnityEngine;

public class BattleStateMove : IBattleState
{
	protected XActor m_actor;
	protected Vector3 m_from;
	protected Vector3 m_to;
	protected float m_timer;
	protected float m_moveTime;
	public BattleStateMove(XActor actor, Vector3 from, Vector3 to, float speed)
	{
		m_actor = actor;
		m_from = from;
		m_to = to;
		// Duration is distance over speed, so 550 units at 1200 per second takes about 0.46 s; a
		// zero distance gives 0, and the state is complete at once.
		m_moveTime = Vector3.Distance(from, to) / speed;
	}
	public virtual void StateEnter() {
		m_actor.ActorTransform.localPosition = m_from;
		m_actor.HpMpBar.Update();
		m_actor.Shadow.Update();
		m_timer = 0f;
	}
	
	public virtual void StateExit() {
		m_actor.ActorTransform.localPosition = m_to;
	}
	
	public virtual void StateExcute() {
		m_timer += Time.deltaTime;
		// Interpolation stops short of the end point, and StateExit places the actor there.
		if(m_timer < m_moveTime)
			m_actor.ActorTransform.localPosition = Vector3.Lerp(m_from, m_to, m_timer / m_moveTime);
	}
	
	public virtual bool bComplete {
		get { return m_timer >= m_moveTime; }
	}
	
	public virtual BattleStateStatus StateStatus {
		get { return BattleStateStatus.None; }
	}
}
