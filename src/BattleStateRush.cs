/*
 * Runs the rush phase. StateEnter speeds up the scene and the battle, and each 0.8 s of battle
 * time a Tick spawns a wave of random enemies that slide across and fly off, for 10 intervals.
 * StateExit restores normal speeds, opens the report window, changes the map and finishes any
 * waves still moving.
 */
using UnityEngine;

public class BattleStateRush : BattleStateWaitForTime
{
	BattleStateConcurrentContainer m_currentState;
	SceneMgr m_sceneMgr;
	public BattleStateRush()
	{
		m_currentState = new BattleStateConcurrentContainer();
		m_sceneMgr = BattleLogic.Instance.SceneMgr;
		
		WaitTime = 0.8f;
		// With BattleSpeed set to 2 on enter, each 0.8 s interval lasts 0.4 real seconds.
		RepeatTimes = 10;
	}
	
	public override void StateEnter()
	{
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.Rush_Enable, false);
		
		m_sceneMgr.SceneSpeed = 1200f;
		m_sceneMgr.SceneAnimation.enabled = true;
		m_sceneMgr.Rush_1.SetActive(true);
		m_sceneMgr.Rush_3.SetActive(true);
		BattleLogic.BattleSpeed = 2f;
		m_sceneMgr.CreateTeamInfo();
		
		base.StateEnter();
	}
	
	public override void StateExit()
	{
		base.StateExit();
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.Rush_Enable, true);
		
		m_sceneMgr.SceneSpeed = 150f;
		BattleLogic.BattleSpeed = 1f;
		m_sceneMgr.Rush_1.SetActive(false);
		m_sceneMgr.Rush_3.SetActive(false);
		
		Singleton<UIManager>.Instance.openDialogWindow<ReportWindow>();
		BattleLogic.Instance.DoChangeMap(null);
		
		// Exiting pending waves calls StateExit on their moves, so enemies still in motion are
		// sent flying.
		m_currentState.StateExit();
	}
	
	protected override void Tick()
	{
		BSRushRandomEnermy state = new BSRushRandomEnermy(m_sceneMgr);
		state.StateEnter();
		m_currentState.StateList.Add(state);
	}
	
	public override void StateExcute()
	{
		// Waves step before the timer, so a wave spawned by this frame's Tick first moves on the
		// next frame.
		m_currentState.StateExcute();
		base.StateExcute();
	}
	
	public override BattleStateStatus StateStatus
	{
		get{return BattleStateStatus.Rush;}
	}
}

public class BSRushRandomEnermy : BattleStateConcurrentContainer
{
	SceneMgr m_sceneMgr;
	public BSRushRandomEnermy(SceneMgr mgr)
	{
		m_sceneMgr = mgr;
	}
	
	static Vector3 m_from = new Vector3(400f, 0f, 0f);
	public override void StateEnter ()
	{
		m_sceneMgr.CreateRandomEnermys();
		foreach(XActor actor in m_sceneMgr.EnermyList.Values)
		{
			// Each enemy starts 400 units to the right of its standard position and ends at x -50;
			// for example, standard x 100 goes from 500 to -50.
			BSRushEnermyMove move = new BSRushEnermyMove(actor, actor.StandardPosition + m_from, new Vector3(-50f, actor.StandardPosition.y, actor.StandardPosition.z), m_sceneMgr.SceneSpeed);
			move.StateEnter();
			StateList.Add(move);
		}
		// After clearing, these actors are tracked only by their move states, ready for the next
		// wave.
		m_sceneMgr.EnermyList.Clear();
	}
	
	public override void StateExit ()
	{
		base.StateExit();
	}
}
