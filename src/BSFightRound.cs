/*
 * Wraps one server round, playing its actions one after another. The static CurrentRound is set on
 * entry so that the behaviours can show it in their messages. The behaviours are built only at
 * entry, so each actor lookup sees the scene as left by the earlier rounds.
 */
using LanveTo;

public sealed class BSFightRound : BattleStateSerialContainer
{
    public static int CurrentRound;
    private W2C_BATTLE_ROUND m_roundInfo;

    public BSFightRound(W2C_BATTLE_ROUND roundInfo)
    {
        m_roundInfo = roundInfo;
    }

    public override void StateEnter()
    {
        CurrentRound = m_roundInfo.round;
        var count = m_roundInfo.actions.Count;
        for (var i = 0; i < count; i++)
        {
            StateList.Add(new BSFightBehaviour(m_roundInfo.actions[i]));
        }
        base.StateEnter();
    }
}
