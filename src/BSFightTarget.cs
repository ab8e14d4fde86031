/*
 * Groups every effect aimed at one board position into concurrent BSFightEffect states that share
 * a fresh TargetInfo. Each target gets its own Hurter while keeping the attacker, skill name, hurt
 * effects and damage type.
 */
using UnityEngine;

public sealed class BSFightTarget : BattleStateConcurrentContainer
{
	BSFightSkillAct.TargetInfo m_targetInfo;
	public BSFightTarget(LanveTo.INFO_TARGET_HIT info_target, BSFightSkillAct.TargetInfo target_info)
	{
		m_targetInfo = new BSFightSkillAct.TargetInfo();
		if(target_info != null)
		{
			m_targetInfo.Attacker = target_info.Attacker;
			m_targetInfo.HurtEffect = target_info.HurtEffect;
			m_targetInfo.SkillName = target_info.SkillName;
			m_targetInfo.DamageType = target_info.DamageType;
		}
		m_targetInfo.Hurter = BattleLogic.Instance.SceneMgr.GetActorByPos(info_target.pos);
		
		for(int i = 0; i < info_target.effects.Count; ++i)
		{
			StateList.Add(new BSFightEffect(info_target.effects[i], m_targetInfo));
		}
	}
}
