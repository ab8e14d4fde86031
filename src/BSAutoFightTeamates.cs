/*
 * Brings the team on screen with the scene scroll paused. It rebuilds the teammates, removes any
 * enemies and starts one concurrent BattleStateMove per teammate. Each move slides a teammate from
 * 400 units left of its standard slot onto it.
 */
using UnityEngine;

public class BSAutoFightTeamates : BattleStateConcurrentContainer
{
    private SceneMgr m_sceneMgr;
    private static Vector3 m_from = new Vector3(-400, 0, 0);
    private static Vector3 m_to = Vector3.zero;

    public BSAutoFightTeamates(SceneMgr mgr)
    {
        m_sceneMgr = mgr;
    }

    public override void StateEnter()
    {
        m_sceneMgr.SceneAnimation.enabled = false;

        // 2.创建队友信息
        m_sceneMgr.CreateTeamInfo();

        //清空敌人信息
        m_sceneMgr.ClearEnermys();


        foreach (var act in m_sceneMgr.TeamList.Values)
        {
            var state = new BattleStateMove(act, act.StandardPosition + m_from, act.StandardPosition + m_to, m_sceneMgr.SceneSpeed);
            state.StateEnter();

            StateList.Add(state);
        }
    }

    public override void StateExit()
    {
        base.StateExit();
        // Scrolling resumes only after the base exit, once the arrival moves are done.
        m_sceneMgr.SceneAnimation.enabled = true;
    }

}
