/*
 * Brings in a random enemy group: SceneMgr creates the enemies, and each one gets a
 * BattleStateMove that is entered at once and run alongside the others. Each move slides its enemy
 * from 400 units right of its standard slot onto the slot at SceneSpeed.
 */
using UnityEngine;

public class BSAutoFightRandomEnermy : BattleStateConcurrentContainer
{
    private SceneMgr m_sceneMgr;
    private static Vector3 m_from = new Vector3(400, 0, 0);
    private static Vector3 m_to = Vector3.zero;

    public BSAutoFightRandomEnermy(SceneMgr mgr)
    {
        m_sceneMgr = mgr;
    }

    public override void StateEnter()
    {
        //创建敌方随机信息
        m_sceneMgr.CreateRandomEnermys();


        foreach (var act in m_sceneMgr.EnermyList.Values)
        {
            var state = new BattleStateMove(act, act.StandardPosition + m_from, act.StandardPosition + m_to, m_sceneMgr.SceneSpeed);
            state.StateEnter();

            StateList.Add(state);
        }
    }
}
