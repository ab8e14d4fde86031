/*
 * Drives idle auto-play as a queue of sub-states, one active at a time. Entry sets the scroll
 * speed and queues the team's arrival, and MeetEnermys appends an enemy arrival followed by a
 * battle. Each tick either starts the next queued state or checks the current one. A state that
 * has finished is exited and cleared, with a ChangeBattleState event, and the next one starts on
 * the following tick. The state never reports complete, so it runs until its owner replaces it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleStateAutoFight : IBattleState
{
    private SceneMgr m_sceneMgr;
    private IBattleState m_curState;
    private Queue<IBattleState> m_stateQueue = new Queue<IBattleState>();

    public BattleStateAutoFight()
    {
        m_sceneMgr = BattleLogic.Instance.SceneMgr;
    }

    /// <summary>
    /// Both are queued together so the battle starts only after the enemies have arrived.
    /// </summary>
    public void MeetEnermys()
    {
        m_stateQueue.Enqueue(new BSAutoFightRandomEnermy(m_sceneMgr));
        m_stateQueue.Enqueue(new BSAutoFightBattle(m_sceneMgr));
    }

    public void StateEnter()
    {
        m_sceneMgr.SceneSpeed = 150;

        //入队
        m_stateQueue.Enqueue(new BSAutoFightTeamates(m_sceneMgr));
        //获取地图的数据
        var mapdata = Singleton<GameData>.Instance.mapdata.CurMap;

        if (mapdata != null)
        {
            BattleMsgMgr.AddSysInfos(LanguageRead.TextById("buchong1001", LanguageRead.TextById(mapdata.lanNameID)));
        }
        BattleLogic.Instance.SceneMgr.UpdateMapData();
    }

    public void StateExit()
    {
    }

    public void StateExcute()
    {
        if (m_curState == null)
        {
            if (m_stateQueue.Count > 0)
            {
                var oldStatus = BattleStateStatus.None;
                if (m_curState != null)
                {
                    oldStatus = m_curState.StateStatus;
                }
                m_curState = m_stateQueue.Dequeue();
                m_curState.StateEnter();

                // In this branch m_curState is null, so the event carries None.
                Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ChangeBattleState, oldStatus);
            }
        }
        else
        {
            if (m_curState.bComplete)
            {
                var oldStatus = m_curState.StateStatus;
                m_curState.StateExit();
                m_curState = null;
                // Listeners get the status that just ended, read before StateExit.
                Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ChangeBattleState, oldStatus);
            }
            else
            {
                m_curState.StateExcute();
            }
        }
    }

    public bool bComplete
    {
        get { return false; }
    }

    public BattleStateStatus StateStatus
    {
        get
        {
            if (m_curState != null)
            {
                return m_curState.StateStatus;
            }
            return BattleStateStatus.None;
        }
    }
}
