/*
 * Runs one skill use. It plays the attacker's skill animation and waits for its "hit_start" Spine
 * event or a 2 second fallback. It then clears every actor's ShowHurtEffect flag, enters all
 * per-target states at once so their effects apply, and plays the skill's hurt effects on the
 * actors those effects flagged.
 */
using UnityEngine;
using System.Collections.Generic;
using R2;
using Spine;
using OBRANOR.Config;

public sealed class BSFightSkillAct : BattleStateConcurrentContainer
{	
	public class TargetInfo
	{
		public XActor Attacker;
		public XActor Hurter;
		public string SkillName;
		public List<int> HurtEffect;
		public int DamageType;
		public string skillAct;
	}
	bool m_hitStart = false;
	BattleStateWaitForTime m_timer;
	BSFightSkillAct.TargetInfo m_targetInfo;
	public BSFightSkillAct(BSFightSkillAct.TargetInfo info, List<LanveTo.INFO_TARGET_HIT> targets)
	{
		m_targetInfo = info;
		
		// With no targets, a 0.5 s wait keeps the state from completing at once, and a no-target
		// line is logged instead.
		if(targets.Count > 0)
		{
			for(int i = 0; i < targets.Count; ++i)
				StateList.Add(new BSFightTarget(targets[i], info));
		}
		else
		{
			BattleStateWaitForTime timer = new BattleStateWaitForTime();
			timer.RepeatTimes = 1;
			timer.WaitTime = 0.5f;
			StateList.Add(timer);
			BattleMsgMgr.AddSysInfos(LanguageRead.TextById("battle1027", BSFightRound.CurrentRound, m_targetInfo.Attacker.ColorName, m_targetInfo.SkillName));
		}
		
		// Fallback timer for skill animations that never raise hit_start; it is only entered when
		// there is an animation to wait for.
		m_timer = new BattleStateWaitForTime();
		m_timer.WaitTime = 2f;
		m_timer.RepeatTimes = 1;
	}
	
	public override void StateEnter ()
	{
		if(string.IsNullOrEmpty(m_targetInfo.skillAct))
			HurtEffects();
		else
		{
			XActor atk = m_targetInfo.Attacker;
			atk.SetAction(m_targetInfo.skillAct, false, false);
			atk.Animation.state.Event -= Event;
			// Removing the handler before adding it keeps it from being attached twice if the
			// state is entered again.
			atk.Animation.state.Event += Event;
			m_timer.StateEnter();
		}
	}
	
	void HurtEffects()
	{
		m_hitStart = true;
		Dictionary<int, XActor> enermyList = BattleLogic.Instance.SceneMgr.EnermyList;
		Dictionary<int, XActor> teamList= BattleLogic.Instance.SceneMgr.TeamList;
		// Flags are cleared before base.StateEnter so that only actors whose effects set the flag
		// on enter get visuals; each effect id is then played on every flagged actor on both
		// sides.
		foreach(XActor recv in enermyList.Values)
			recv.ShowHurtEffect = false;
		foreach(XActor actor in teamList.Values)
			actor.ShowHurtEffect = false;
		
		base.StateEnter();
		if(m_targetInfo.HurtEffect != null)
		{
			for(int i = 0; i < m_targetInfo.HurtEffect.Count; ++i)
			{
				foreach(XActor recv in enermyList.Values)
				{
					if(!recv.ShowHurtEffect)
						continue;
					recv.EffectContainer.PlayEffect(m_targetInfo.HurtEffect[i], true, null);
				}
				
				foreach(XActor actor in teamList.Values)
				{
					if(!actor.ShowHurtEffect)
						continue;
					actor.EffectContainer.PlayEffect(m_targetInfo.HurtEffect[i], true, null);
				}
			}
		}
	}
	
	public void Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		// m_hitStart keeps the hits from running twice when both the event and the fallback timer
		// fire.
		if(!m_hitStart && e.ToString() == "hit_start")
		{
			HurtEffects();
		}
	}
	
	public override void StateExcute ()
	{
		// Once hits have started, only the child target states run, and the state completes when
		// all of them do.
		if(m_hitStart) {
			base.StateExcute();
			return;
		}
		
		if(m_timer.bComplete)
		{
			m_hitStart = true;
			HurtEffects();
		}
		else
		{
			m_timer.StateExcute();
		}
	}
	
	public override void StateExit ()
	{
		// Detaches the handler so a later animation on this attacker cannot trigger hits for a
		// finished skill.
		m_targetInfo.Attacker.Animation.state.Event -= Event;
		m_timer.StateExit();
		base.StateExit ();
	}
}
