/*
 * Plays one server-sent battle effect on one actor, then waits half a second of battle time.
 * StateEnter reads the effect type and changes the hurt actor's Hp, Mp or buffs. It shows a
 * floating number through HurtNumManager and sets the actor's ShowHurtEffect flag, which
 * BSFightSkillAct reads right afterwards to play hit visuals. It then queues a localized log line.
 * StateExit runs when the wait is over and hides the actor if its Hp is zero or below.
 */
using UnityEngine;
using OBRANOR.Config;

public sealed class BSFightEffect : BattleStateWaitForTime
{
	/// <summary>
	/// The effect type is cast straight to this enum, so each member's position is its incoming
	/// value, counting from 0 for EFFECT_DODGE; inserting or reordering members changes which case
	/// a given etype runs.
	/// </summary>
	private enum BattleEffect : byte
	{
		EFFECT_DODGE,							//闪避
		EFFECT_PHYS_IMMUNE,						//stand_pow[a2]
		EFFECT_MAGIC_IMMUNE,					//stand_mag[a2]
		EFFECT_GODLIKE,							//无敌
		EFFECT_DAMAGE_HP,						//掉血
		EFFECT_BUFF_DAMAGE_HP,					//buff中掉血[a1]
		EFFECT_HEAL_HP,							//加血(回春术)
		EFFECT_LSS_HEAL_HP,						//吸血[a4]
		EFFECT_LSA_HEAL_HP,						//吸血群体攻击[a5]
		EFFECT_BUFF_HEAL_HP,					//buff回血[a3]暗影术[a9]
		EFFECT_ROUND_HEAL_HP,					//每回合至少加血　急速治疗
		EFFECT_DAMAGE_MP,						//掉蓝				
		EFFECT_BUFF_DAMAGE_MP,					//buff中掉蓝
		EFFECT_HEAL_MP,							//加蓝(装备)
		EFFECT_LSS_HEAL_MP,						//吸蓝[a6]
		EFFECT_BUFF_HEAL_MP,					//减蓝//暗影术[a9]
		EFFECT_ROUND_HEAL_MP,					//每回合消耗蓝量(聚气)
		EFFECT_BUFF,							//上buff
		EFFECT_DAMAGE_RETURN,					//反伤//[a7]
		EFFECT_BUFF_IMMUNE,						//buff免疫//[a8]
		EffECT_MAGIC_SHIELD,					//魔弹护盾	[e20]
		EFFECT_BUFF_NONE						//buff无效[e21]
	}

	private LanveTo.INFO_EFFECT m_infoEffect;
	/// <summary>
	/// Built per target by BSFightTarget, so every effect on that target shares this Hurter and
	/// attacker.
	/// </summary>
	private BSFightSkillAct.TargetInfo m_targetInfo;
	public BSFightEffect(LanveTo.INFO_EFFECT info_effect, BSFightSkillAct.TargetInfo target_info)
	{
		m_infoEffect = info_effect;
		m_targetInfo = target_info;
		// One repeat of 0.5 means the state completes once more than 0.5 seconds, scaled by
		// BattleLogic.BattleSpeed, have passed from the first StateExcute; at speed 2 that is a
		// quarter of a real second.
		WaitTime = 0.5f;
		RepeatTimes = 1;
	}
	
	public override void StateEnter ()
	{
		base.StateEnter ();
		R2CfgBuff buffConfig;
		string msg = string.Empty;
		string title = string.Empty;
		// The title is only built when there is an attacker. Cases that assign msg with "=" start
		// from it, while the buff-tick and lifesteal cases append with "+=" to an empty msg and so
		// carry no title.
		if(m_targetInfo.Attacker != null)
			title = LanguageRead.TextById("battle1005", BSFightRound.CurrentRound, m_targetInfo.Attacker.ColorName, m_targetInfo.Hurter.ColorName, m_targetInfo.SkillName);
		switch((BattleEffect)m_infoEffect.etype)
		{
		case BattleEffect.EFFECT_DODGE:
			// ShowHurtEffect marks this actor for the hit visuals that BSFightSkillAct.HurtEffects
			// plays after every effect has entered; cases that leave it unset get no visual.
			m_targetInfo.Hurter.ShowHurtEffect = true;
			Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.Miss, 0);
			msg = title + LanguageRead.TextById("battle1008",m_targetInfo.Hurter.ColorName);
			break;
		case BattleEffect.EFFECT_PHYS_IMMUNE:
			m_targetInfo.Hurter.ShowHurtEffect = true;
			Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.Immune, 0);
			msg = title + LanguageRead.TextById("battle1010", m_targetInfo.Hurter.ColorName);
			break;
		case BattleEffect.EFFECT_MAGIC_IMMUNE:
			m_targetInfo.Hurter.ShowHurtEffect = true;
			Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.Immune, 0);
			msg = title + LanguageRead.TextById("battle1010", m_targetInfo.Hurter.ColorName);
			break;
		case BattleEffect.EFFECT_GODLIKE:
			m_targetInfo.Hurter.ShowHurtEffect = true;
			Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.Invincible, 0);
			msg = title + LanguageRead.TextById("battle1009", m_targetInfo.Hurter.ColorName);
			break;
		case BattleEffect.EFFECT_DAMAGE_HP:
			m_targetInfo.Hurter.ShowHurtEffect = true;
			m_targetInfo.Hurter.Hp -= m_infoEffect.val;
			// Here round acts as a switch: 1 picks the Cirt floating number with the battle1012 or
			// battle1007 text, and any other value picks the plain HP number with battle1011 or
			// battle1006. DamageType 2 picks the critical wording in both branches.
			if(m_infoEffect.round == 1)
			{
				if(m_targetInfo.DamageType == 2)
					msg = title + LanguageRead.TextById("battle1012", m_infoEffect.val);	//暴击伤害101点
				else
					msg = title + LanguageRead.TextById("battle1007", m_infoEffect.val);	//伤害创伤101点
				Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.Cirt, -m_infoEffect.val);
			}
			else
			{
				if(m_targetInfo.DamageType == 2)
					msg = title + LanguageRead.TextById("battle1011", m_infoEffect.val); //暴击减少体力值112点
				else
					msg = title + LanguageRead.TextById("battle1006", m_infoEffect.val); //减少体力值112点
				Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.HP, -m_infoEffect.val);
			}
			// Damage and Mp loss play the hit animation; heals do not.
			m_targetInfo.Hurter.SetAction(ActDefine.Hit, false, false);
			break;
		case BattleEffect.EFFECT_HEAL_HP:
			m_targetInfo.Hurter.ShowHurtEffect = true;
			m_targetInfo.Hurter.Hp += m_infoEffect.val;
			Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.HP, m_infoEffect.val);
			msg = title + LanguageRead.TextById("battle2033", m_infoEffect.val);
			break;
		case BattleEffect.EFFECT_DAMAGE_MP:
			m_targetInfo.Hurter.ShowHurtEffect = true;
			m_targetInfo.Hurter.Mp -= m_infoEffect.val;
			Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.MP, -m_infoEffect.val);
			msg = title + LanguageRead.TextById("battle1021", m_infoEffect.val);
			m_targetInfo.Hurter.SetAction(ActDefine.Hit, false, false);
			break;
		case BattleEffect.EFFECT_HEAL_MP:
			m_targetInfo.Hurter.ShowHurtEffect = true;
			m_targetInfo.Hurter.Mp += m_infoEffect.val;
			Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.MP, m_infoEffect.val);
			msg = title + LanguageRead.TextById("battle1020", m_infoEffect.val);
			break;
		case BattleEffect.EFFECT_BUFF:
			// A round of zero or more adds buff id val for that many rounds and logs the buff's
			// name from the buff table. A negative round removes buff val and logs nothing,
			// because msg stays empty.
			if(m_infoEffect.round >= 0)
			{
				m_targetInfo.Hurter.AddBuff(m_infoEffect.val, m_infoEffect.round);
				buffConfig = DictionaryExtend.Get<int, R2CfgBuff>(R2ConfigBase<int, R2CfgBuff>.dataMap, m_infoEffect.val);
				// buffFlag 2 selects the battle2034 wording instead of battle1022.
				if(buffConfig.buffFlag == 2)
					msg = title+(LanguageRead.TextById("battle2034",m_targetInfo.Hurter.ColorName, LanguageRead.TextById(buffConfig.lanNameID)));
				else
					msg = title + LanguageRead.TextById("battle1022",m_targetInfo.Hurter.ColorName, LanguageRead.TextById(buffConfig.lanNameID));
			}
			else	
			{
				m_targetInfo.Hurter.DelBuff(m_infoEffect.val);
			}
			m_targetInfo.Hurter.ShowHurtEffect = true;
			break;
		case BattleEffect.EFFECT_BUFF_DAMAGE_HP:
			m_targetInfo.Hurter.Hp -= m_infoEffect.val;
			Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.HP, -m_infoEffect.val);
			// In this and the other buff-tick cases, round carries the buff id used to look up the
			// buff's display name, not a round count.
			buffConfig = DictionaryExtend.Get<int, R2CfgBuff>(R2ConfigBase<int, R2CfgBuff>.dataMap, m_infoEffect.round);
			msg += LanguageRead.TextById("battle1013", BSFightRound.CurrentRound, m_targetInfo.Hurter.ColorName, LanguageRead.TextById(buffConfig.lanNameID), m_infoEffect.val);
			break;
		case BattleEffect.EFFECT_LSS_HEAL_HP:
			m_targetInfo.Hurter.Hp += m_infoEffect.val;
			Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.HP, m_infoEffect.val);
			msg += LanguageRead.TextById("battle1018", BSFightRound.CurrentRound, m_targetInfo.Hurter.ColorName, m_infoEffect.val);
			break;
		case BattleEffect.EFFECT_LSA_HEAL_HP:
			m_targetInfo.Hurter.Hp += m_infoEffect.val;
			Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.HP, m_infoEffect.val);
			break;
		case BattleEffect.EFFECT_BUFF_HEAL_HP:
			m_targetInfo.Hurter.Hp += m_infoEffect.val;
			Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.HP, m_infoEffect.val);
			buffConfig = DictionaryExtend.Get<int, R2CfgBuff>(R2ConfigBase<int, R2CfgBuff>.dataMap, m_infoEffect.round);
			msg += LanguageRead.TextById("battle1015", m_targetInfo.Hurter.ColorName, LanguageRead.TextById(buffConfig.lanNameID), m_infoEffect.val);
			break;
		case BattleEffect.EFFECT_ROUND_HEAL_HP:
			m_targetInfo.Hurter.Hp += m_infoEffect.val;
			Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.HP, m_infoEffect.val);
			break;
		case BattleEffect.EFFECT_BUFF_DAMAGE_MP:
			m_targetInfo.Hurter.Mp -= m_infoEffect.val;
			Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.MP, -m_infoEffect.val);
			buffConfig = DictionaryExtend.Get<int, R2CfgBuff>(R2ConfigBase<int, R2CfgBuff>.dataMap, m_infoEffect.round);
			msg += LanguageRead.TextById("battle1016", BSFightRound.CurrentRound, m_targetInfo.Hurter.ColorName, LanguageRead.TextById(buffConfig.lanNameID), m_infoEffect.val);
			break;
		case BattleEffect.EFFECT_LSS_HEAL_MP:
			// Mp goes up and the floating number shows the same positive value.
			m_targetInfo.Hurter.Mp += m_infoEffect.val;
			Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.MP, m_infoEffect.val);
			buffConfig = DictionaryExtend.Get<int, R2CfgBuff>(R2ConfigBase<int, R2CfgBuff>.dataMap, m_infoEffect.round);
			msg += LanguageRead.TextById("battle1019", BSFightRound.CurrentRound, m_targetInfo.Hurter.ColorName, m_infoEffect.val);
			break;
		case BattleEffect.EFFECT_BUFF_HEAL_MP:
			m_targetInfo.Hurter.Mp -= m_infoEffect.val;
			Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.MP, m_infoEffect.val);
			buffConfig = DictionaryExtend.Get<int, R2CfgBuff>(R2ConfigBase<int, R2CfgBuff>.dataMap, m_infoEffect.round);
			msg += LanguageRead.TextById("battle1017", BSFightRound.CurrentRound, m_targetInfo.Hurter.ColorName, LanguageRead.TextById(buffConfig.lanNameID), m_infoEffect.val);
			break;
		case BattleEffect.EFFECT_ROUND_HEAL_MP:
			m_targetInfo.Hurter.Mp += m_infoEffect.val;
			Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.MP, m_infoEffect.val);
			break;
		case BattleEffect.EFFECT_DAMAGE_RETURN:
			m_targetInfo.Hurter.Hp -= m_infoEffect.val;
			Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.HP, -m_infoEffect.val);
			msg += LanguageRead.TextById("battle2035", BSFightRound.CurrentRound, m_targetInfo.Hurter.ColorName, m_infoEffect.val);
			break;
		// Buff immunity changes no value, sets no flag and logs nothing.
		case BattleEffect.EFFECT_BUFF_IMMUNE:
			break;
		case BattleEffect.EffECT_MAGIC_SHIELD:
			m_targetInfo.Hurter.Mp -= m_infoEffect.val;
			Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.MP, -m_infoEffect.val);
			buffConfig = DictionaryExtend.Get<int, R2CfgBuff>(R2ConfigBase<int, R2CfgBuff>.dataMap, 1140);
			// The logged amount is val * round / 10, so val 40 and round 5 logs 20, while Mp drops
			// by the full val; the buff name comes from fixed id 1140.
			msg += LanguageRead.TextById("battle2036", BSFightRound.CurrentRound, m_targetInfo.Hurter.ColorName, LanguageRead.TextById(buffConfig.lanNameID), m_infoEffect.val * m_infoEffect.round/10);
			break;
		case BattleEffect.EFFECT_BUFF_NONE:
			// Only flags the actor for hit visuals; no value changes and nothing is logged.
			m_targetInfo.Hurter.ShowHurtEffect = true;
			break;
		}
		// Cases without text leave msg empty and add no log line: per-round heals, group
		// lifesteal, immunity and buff removal.
		if(!string.IsNullOrEmpty(msg))
			BattleMsgMgr.AddSysInfos(msg);
	}
	
	public override void StateExit ()
	{
		base.StateExit();
		// Death is checked only after the wait, so the floating number and hit animation play
		// before the death line is logged and the actor is set to idle and hidden.
		if(m_targetInfo.Hurter.Hp <= 0)
		{
			BattleMsgMgr.AddSysInfos(LanguageRead.TextById("battle1025", BSFightRound.CurrentRound, m_targetInfo.Hurter.ColorName));
			m_targetInfo.Hurter.SetAction(ActDefine.Idle, true, false);
			m_targetInfo.Hurter.Hide();
		}
	}
}
