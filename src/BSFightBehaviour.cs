/*
 * Plays one server action for the actor at info_action.pos. The steps run in order: a
 * pre-calculated target effect first, if any, then each skill whose id is not negative. An action
 * without skills stores its sReason, and on entry reasons 1 to 3 post a round message naming the
 * actor. A dead actor skips every step, and an actor still alive at exit ticks its buffs.
 */
using LanveTo;

public sealed class BSFightBehaviour : BattleStateSerialContainer
{
    private XActor m_actor;
    private int m_jumpReason;

    public BSFightBehaviour(INFO_ACTION info_action)
    {
        m_actor = BattleLogic.Instance.SceneMgr.GetActorByPos(info_action.pos);
        if (info_action.preCalc.effects.Count > 0)
        {
            StateList.Add(new BSFightTarget(info_action.preCalc, null));
        }
        var count = info_action.skills.Count;
        if (count > 0)
        {
            for (var i = 0; i < count; i++)
            {
                if (info_action.skills[i].skillId >= 0)
                {
                    StateList.Add(new BSFightSkill(info_action.skills[i], m_actor));
                }
            }
        }
        else
        {
            // Only set when the list is empty, so skills that are all negative leave reason 0 and
            // post no message.
            m_jumpReason = info_action.sReason;
        }
    }

    public override void StateEnter()
    {
        //检查该角色死亡
        if (m_actor.Hp <= 0)
        {
            // Setting the cursor to the list length without calling base.StateEnter makes the
            // container treat every step as already run.
            m_currentState = StateList.Count; //该角色已死亡，直接进入退出阶段
        }
        else
        {
            switch (m_jumpReason)
            {
                case 1:
                    BattleMsgMgr.AddSysInfos(LanguageRead.TextById("battle1002", BSFightRound.CurrentRound, m_actor.ColorName));
                    break;
                case 2:
                    BattleMsgMgr.AddSysInfos(LanguageRead.TextById("battle1004", BSFightRound.CurrentRound, m_actor.ColorName));
                    break;
                case 3:
                    BattleMsgMgr.AddSysInfos(LanguageRead.TextById("battle1003", BSFightRound.CurrentRound, m_actor.ColorName));
                    break;
                default:
                    break;
            }
            base.StateEnter();
        }
    }

    public override void StateExit()
    {
        if (m_actor.Hp > 0)
        {
            m_actor.TickAllBuff();
        }
        base.StateExit();
    }
}
