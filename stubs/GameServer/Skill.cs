// Stand-in for the game server: the role's skills (job J29). The career's skills (R2CfgHero) with
// their levels, the skills put into the four slots of each grid type (SkillGridType), and upgrades
// paid with skill experience (R2CfgSkillLevel.resUpgrade of the current level).
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>Skill id to its level, in R2CfgHero.skillList order.</summary>
        public Dictionary<short, short> SkillLevels = new Dictionary<short, short>();

        /// <summary>The skills in the slots of grid type i+1 (PVE, PVP attack, PVP defence, guild battle).</summary>
        public List<short>[] SkillGrids = { new List<short>(), new List<short>(), new List<short>(), new List<short>() };

        /// <summary>The skill mastery level: one more for every level a skill has gained.</summary>
        public short SkillSpecLv
        {
            get { return (short)(1 + SkillLevels.Values.Sum(lv => lv - 1)); }
        }
    }

    public static class Skills
    {
        /// <summary>The career's skills at level 1; grid type i+1 holds two of the skills open at the
        /// role's level, from the i-th on (so each type differs and has a free slot).</summary>
        [Seed]
        static void Seed(World world, Role role)
        {
            R2CfgHero hero;
            if (!R2ConfigBase<int, R2CfgHero>.dataMap.TryGetValue(role.Career, out hero))
            {
                return;
            }
            foreach (int id in hero.skillList.Where(id => R2ConfigBase<int, R2CfgSkill>.dataMap.ContainsKey(id)))
            {
                role.SkillLevels[(short)id] = 1;
            }
            List<short> open = role.SkillLevels.Keys.Where(id => R2ConfigBase<int, R2CfgSkill>.dataMap[id].openLv <= role.Lv).ToList();
            for (int i = 0; i < 4; i++)
            {
                role.SkillGrids[i] = open.Skip(i).Take(2).ToList();
            }
        }

        [Request]
        static void Info(Session session, C2W_SKILL_INFO request)
        {
            Role role = session.Role;
            session.Send(new W2C_SKILL_INFO
            {
                skills = role.SkillLevels.Select(s => new INFO_SKILL_ITEM { skillId = s.Key, skillLv = s.Value }).ToList(),
                pve = role.SkillGrids[0], pvpAtt = role.SkillGrids[1], pvpDef = role.SkillGrids[2], gBattle = role.SkillGrids[3],
                skillSpecLv = role.SkillSpecLv, slotCnt = 4
            });
        }

        /// <summary>The skills of one grid type, in slot order; skills the role lacks are left out.</summary>
        [Request]
        static void Adjust(Session session, C2W_SKILL_SEQ_ADJUST request)
        {
            if (request.listType >= 1 && request.listType <= 4)
            {
                session.Role.SkillGrids[request.listType - 1] = request.skillList.Where(session.Role.SkillLevels.ContainsKey).Distinct().Take(4).ToList();
            }
        }

        /// <summary>One level up, paid with the current level's resUpgrade in skill experience; refused
        /// (no reply) at the top level or without the experience.</summary>
        [Request]
        static void Upgrade(Session session, C2W_SKILL_UPGRADE request)
        {
            Role role = session.Role;
            short lv;
            R2CfgSkillLevel row;
            if (!role.SkillLevels.TryGetValue(request.skillId, out lv)
                || !R2ConfigBase<int, R2CfgSkillLevel>.dataMap.TryGetValue(request.skillId * 100 + lv, out row)
                || !R2ConfigBase<int, R2CfgSkillLevel>.dataMap.ContainsKey(request.skillId * 100 + lv + 1)
                || role.SkillExp < row.resUpgrade)
            {
                return;
            }
            role.SkillExp -= row.resUpgrade;
            role.SkillLevels[request.skillId] = ++lv;
            session.Send(new W2C_SKILL_EXPR_UPDATE { balance = role.SkillExp });
            session.Send(new W2C_SKILL_UPGRADE_RESULT { skillId = request.skillId, skillLv = lv, skillSpecLv = role.SkillSpecLv });
        }
    }
}
