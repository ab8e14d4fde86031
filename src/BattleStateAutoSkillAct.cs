/*
 * Plays one automatic attack, using the attacker's Spine animation events to time the damage.
 * Entry starts the attack animation with a 2 s wait. A hit_start event plays the target's hit
 * animation, takes the damage from it and restarts the timer with a 0.5 s wait. The timer runs at
 * Time.deltaTime times BattleSpeed. Exit unsubscribes, and if the target has no HP left it dies
 * with its reward.
 */
using Spine;
using UnityEngine;

public class BattleStateAutoSkillAct : IBattleState
{
    private XActor m_attacker;
    private XActor m_hurter;
    private int m_damage;
    private float m_timer;
    private float m_waitTime = 2;

    public BattleStateAutoSkillAct(XActor attacker, XActor hurter, int damage)
    {
        m_attacker = attacker;
        m_hurter = hurter;
        m_damage = damage;
    }

    public void StateEnter()
    {
        m_attacker.Animation.state.Event -= Event;
        // Removing first keeps a repeated entry from subscribing the handler twice.
        m_attacker.Animation.state.Event += Event;
        m_attacker.SetAction("attack", loop: false);
        m_timer = 0;
        m_waitTime = 2;
    }

    private void Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.ToString() == "hit_start")
        {
            m_hurter.SetAction("hit", loop: false);
            m_hurter.Hp -= m_damage;

            m_timer = 0;
            // After a hit the act ends 0.5 s later; without one it ends after the 2 s fallback,
            // with no damage dealt.
            m_waitTime = 0.5f;
        }
    }

    public void StateExit()
    {
        m_attacker.Animation.state.Event -= Event;
        if (m_hurter.Hp <= 0)
        {
            //敌人死亡
            m_hurter.DieWithReward();
        }
    }

    public void StateExcute()
    {
        m_timer += Time.deltaTime * BattleLogic.BattleSpeed;
    }

    public bool bComplete
    {
        get { return m_timer > m_waitTime; }
    }

    public BattleStateStatus StateStatus
    {
        get { return BattleStateStatus.None; }
    }

}
