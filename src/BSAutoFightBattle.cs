/*
 * Runs the automatic skirmish by picking attackers in turn from positions 1 to 6. Each attacker is
 * aimed at a living actor on the other side, and the pair is handed to one BattleStateAutoSkillAct
 * at a time. Odd positions are teammates and even positions are enemies, as GetActorByPos reads
 * them. StateExcute starts the next act only after the current one reports complete, and the fight
 * reads as complete once an act could not be created. StateExit puts the scene back into running
 * mode, clearing enemies and healing teammates to full.
 */
using UnityEngine;

public class BSAutoFightBattle : IBattleState
{
    private SceneMgr m_sceneMgr;
    private int m_attackerIndex;
    private IBattleState m_stateSkillAct;

    public BSAutoFightBattle(SceneMgr mgr)
    {
        m_sceneMgr = mgr;
    }

    public void StateEnter()
    {
        m_sceneMgr.SceneAnimation.enabled = false;

        //设置队友站立
        foreach (var act in m_sceneMgr.TeamList.Values)
        {
            act.SetAction("idle", true);
        }

        //从1开始
        m_attackerIndex = 1;
        CreateNewSkillAct();
    }

    //添加一个新的技能
    private bool CreateNewSkillAct()
    {
        //都死完了
        if (m_sceneMgr.TeamList.Count <= 0 || m_sceneMgr.EnermyList.Count <= 0)
        {
            return false;
        }

        //找出攻击的角色
        XActor attacker = null;
        var i = 0;
        for (; i < 6; i++)
        {
            attacker = m_sceneMgr.GetActorByPos(m_attackerIndex);
            // The cursor moves on right after the lookup and wraps from 6 to 1, so the next call
            // resumes after this attacker; the six tries visit each position once.
            m_attackerIndex = m_attackerIndex == 6 ? 1 : m_attackerIndex + 1;
            if (attacker != null && attacker.Hp > 0)
            {
                break;
            }
        }

        // Catches the loop ending on an empty or dead slot.
        if (attacker == null || attacker.Hp <= 0)
        {
            return false;
        }

        //根据攻击方现在标号，取对应的对面的敌人
        XActor hurter = null;
        int index, damage;
        // m_attackerIndex already points past the attacker, so an odd value means the attacker
        // stood at an even (enemy) position. Example: an attacker at 6 leaves 1, so a teammate at
        // 1, 3 or 5 takes 1 damage; an attacker at 3 leaves 4, so an enemy at 2, 4 or 6 takes 20
        // to 119.
        if ((m_attackerIndex & 1) == 1)
        {
            index = (Random.Range(0, 3) << 1) + 1;
            damage = 1;
        }
        else
        {
            index = Random.Range(1, 4) << 1;
            damage = Random.Range(20, 120);
        }

        for (i = 0; i < 6; i++)
        {
            hurter = m_sceneMgr.GetActorByPos(index);
            // Steps by two within one parity (1, 3, 5, 1 or 2, 4, 6, 2), so the search never
            // leaves the target side.
            index = index >= 5 ? index - 4 : index + 2;
            if (hurter != null && hurter.Hp > 0)
            {
                break;
            }
        }
        if (hurter == null || hurter.Hp <= 0)
        {
            return false;
        }

        m_stateSkillAct = new BattleStateAutoSkillAct(attacker, hurter, damage);
        m_stateSkillAct.StateEnter();

        return true;
    }

    public void StateExit()
    {
        //立即退出技能
        if (m_stateSkillAct != null)
        {
            m_stateSkillAct.StateExit();
            m_stateSkillAct = null;
        }

        m_sceneMgr.SceneAnimation.enabled = true;

        //清空敌人
        m_sceneMgr.ClearEnermys();

        foreach (var act in m_sceneMgr.TeamList.Values)
        {
            act.Hp = act.MaxHp;
            act.SetAction("run", true);
        }
    }

    public void StateExcute()
    {
        //播放战斗技能
        if (m_stateSkillAct != null)
        {
            if (m_stateSkillAct.bComplete)
            {
                m_stateSkillAct.StateExit();
                m_stateSkillAct = null;

                //添加一个新段位
                CreateNewSkillAct();

            }
            else
            {
                m_stateSkillAct.StateExcute();
            }
        }
    }

    public bool bComplete
    {
        get { return (m_stateSkillAct == null); }
    }

    public BattleStateStatus StateStatus
    {
        get { return BattleStateStatus.AutoFight; }
    }
}
