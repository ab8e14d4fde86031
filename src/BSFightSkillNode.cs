/*
 * Builds the hit steps for one node of a skill. It looks up the skill, its level row and the node
 * type in config, and fills a TargetInfo shared by the node's acts. Targets are split by their
 * group number, and one BSFightSkillAct is queued per group in ascending order.
 */
using System.Collections.Generic;
using OBRANOR.Config;
using LanveTo;

public sealed class BSFightSkillNode : BattleStateSerialContainer
{
    public BSFightSkillNode(INFO_SKILL info_skill, int index, XActor actor)
    {
        if (info_skill.skillId == 0)
        {
            // This writes into the shared info_skill, so the later nodes of the same skill also
            // see id 1 at level 1.
            info_skill.skillId = 1;
            info_skill.skillLv = 1;
        }
        var skill = R2ConfigBase<int, R2CfgSkill>.dataMap.Get(info_skill.skillId);
        // Level rows are keyed by id times 100 plus level, e.g. skill 12 at level 3 reads row
        // 1203.
        var skilllevel = R2ConfigBase<int, R2CfgSkillLevel>.dataMap.Get(info_skill.skillId * 100 + info_skill.skillLv);
        var skillnodeType = R2ConfigBase<int, R2CfgSkillNodeType>.dataMap.Get(info_skill.nodes[index].nodeId);
        var at = new BSFightSkillAct.TargetInfo();
        at.Attacker = actor;
        // When any of the three rows is missing, only Attacker is set.
        if (skill != null && skilllevel != null && skillnodeType != null)
        {
            if (index == 0)
            {
                at.skillAct = skilllevel.action1;
                at.HurtEffect = skilllevel.hurtEffect1;
            }
            else
            {
                at.skillAct = skilllevel.action2;
                at.HurtEffect = skilllevel.hurtEffect2;
            }
            at.SkillName = LanguageRead.TextById(skill.lanNameID);
            at.DamageType = skillnodeType.damageType;
        }
        var list = info_skill.nodes[index].targets;
        if (list.Count > 0)
        {
            //管理跳转组
            var groupDic = new Dictionary<int, List<INFO_TARGET_HIT>>();
            var groupMax = 0;
            for (var i = 0; i < list.Count; i++)
            {
                var groupIndex = list[i].group;
                if (!groupDic.ContainsKey(groupIndex))
                {
                    groupDic.Add(groupIndex, new List<INFO_TARGET_HIT>());
                    groupMax = groupMax > groupIndex ? groupMax : groupIndex;
                }
                groupDic[groupIndex].Add(list[i]);
            }

            // Walks 0 through the highest group, skipping gaps. For example, groups 2, 0, 2 give
            // an act for group 0 and then one act with both group 2 targets; groups below 0 get no
            // act.
            for (var i = 0; i <= groupMax; i++)
            {
                if (groupDic.ContainsKey(i))
                {
                    StateList.Add(new BSFightSkillAct(at, groupDic[i]));
                }
            }
        }
        else
        {
            // A node with no targets still gets one act with the empty list.
            StateList.Add(new BSFightSkillAct(at, list));
        }
    }
}
