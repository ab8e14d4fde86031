/*
 * Slides a rush enemy along its path; when the move ends, it sends the enemy flying before
 * snapping it to the end point.
 */
using UnityEngine;

public class BSRushEnermyMove : BattleStateMove
{
	public BSRushEnermyMove(XActor actor, Vector3 from, Vector3 to, float speed) : base(actor, from, to, speed)
	{
		m_actor = actor;
		m_from = from;
		m_to = to;
		m_moveTime = Vector3.Distance(from, to) / speed;
	}
	
	public override void StateExit ()
	{
		m_actor.DieWithFlying();
		base.StateExit ();
	}
}
