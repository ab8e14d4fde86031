/*
 * Plays one skill as a series of node steps, one per server node. The skill's MP cost is taken
 * from the actor when the skill starts, before its first node plays.
 */
using LanveTo;

public sealed class BSFightSkill : BattleStateSerialContainer
{
    private XActor m_actor;
    private int m_useMp;

    public BSFightSkill(INFO_SKILL info_skill, XActor actor)
    {
        m_actor = actor;
        m_useMp = info_skill.usemp;
        for (var i = 0; i < info_skill.nodes.Count; i++)
        {
            StateList.Add(new BSFightSkillNode(info_skill, i, m_actor));
        }
    }

    public override void StateEnter()
    {
        m_actor.Mp -= m_useMp;
        base.StateEnter();
    }
}
