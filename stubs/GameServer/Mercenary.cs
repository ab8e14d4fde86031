// Stand-in for the game server: the role's mercenaries (job J28). Each mercenary's stars and skill
// order; the three slots, one per career (the mercenary in it, fighting or resting, its battle
// score and attributes: R2CfgMercenary attrs and extraAttrs times the star's multiplier, plus the
// pieces worn in that slot and what the primaries give, pushed again when they change); star-ups
// paid from the item bag (R2CfgMercenaryUpgrade id*100 + next star); and the medal rush (two hours
// of the current map's medals).
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public class Mercenary
    {
        public short Id;
        public byte Star;
        /// <summary>The unlocked skills in the order the mercenary uses them.</summary>
        public List<short> SkillSeq = new List<short>();

        public R2CfgMercenary Config
        {
            get { return R2ConfigBase<int, R2CfgMercenary>.dataMap[Id]; }
        }
    }

    public partial class Role
    {
        public List<Mercenary> Mercenaries = new List<Mercenary>();
        /// <summary>Slot i (career i+1): the mercenary in it, 0 when empty.</summary>
        public short[] MercSlots = new short[3];
        /// <summary>Slot i's state: MercOpListenerType.FIGHTING (1) or 2 resting.</summary>
        public byte[] MercSlotStates = { 2, 2, 2 };
        public short MedalRushTimes = 3;
    }

    public static class Mercenaries
    {
        const byte Fighting = MercOpListenerType.FIGHTING;
        const byte Resting = 2;
        /// <summary>The medal item (GameData.medalID).</summary>
        const int Medal = 10087;
        /// <summary>The attribute multiplier of each star, as the client divides by it.</summary>
        static readonly Dictionary<int, float> s_starRate = new MercenaryData().StarParamDic;

        /// <summary>The first mercenary of each career, each in its slot, the second one fighting
        /// (so the first of the list can be sent to fight); medals and star stones for one star-up.</summary>
        [Seed]
        static void Seed(World world, Role role)
        {
            for (int career = 1; career <= 3; career++)
            {
                R2CfgMercenary config = R2ConfigBase<int, R2CfgMercenary>.dataMap.Values.Where(m => m.career == career).OrderBy(m => m.mercenaryID).FirstOrDefault();
                if (config != null)
                {
                    Mercenary merc = new Mercenary { Id = (short)config.mercenaryID, Star = (byte)config.oriStar };
                    merc.SkillSeq = Unlocked(merc);
                    role.Mercenaries.Add(merc);
                    role.MercSlots[career - 1] = merc.Id;
                }
            }
            role.MercSlotStates[1] = Fighting;
            role.Give(Medal, 80);
            role.Give(10033, 6);
            role.Give(10034, 1);
        }

        [Entry(Order = 30)]
        static void Entry(Session session)
        {
            Role role = session.Role;
            SendList(role);
            SendSlots(role);
            role.Push(new W2C_MERCENARY_RUSH_TIMES { restTimes = role.MedalRushTimes });
        }

        static List<short> Unlocked(Mercenary merc)
        {
            R2CfgMercenary config = merc.Config;
            return config.skills.Where((s, i) => i >= config.unlockStar.Count || config.unlockStar[i] <= merc.Star)
                .Select(s => short.Parse(s.Split(',')[0])).ToList();
        }

        static List<INFO_ATTR> Attrs(Role role, Mercenary merc)
        {
            float rate = s_starRate[merc.Star];
            return Role.WithPrimaries(role.WithWorn(merc.Config.attrs.Concat(merc.Config.extraAttrs ?? new List<string>()).Select(a => a.Split(','))
                .Select(a => new INFO_ATTR { attrId = byte.Parse(a[0]), attrVal = (int)(int.Parse(a[1]) * rate) }), merc.Config.career), merc.Config.career);
        }

        /// <summary>The battle score: the sum of the attributes.</summary>
        static int Score(Role role, Mercenary merc)
        {
            return Attrs(role, merc).Sum(a => a.attrVal);
        }

        /// <summary>Pushes the attributes of the mercenary in the career's slot, then the slots (after its equipment changes).</summary>
        public static void PushAttrs(Role role, int career)
        {
            Mercenary merc = role.Mercenaries.FirstOrDefault(m => m.Id == role.MercSlots[career - 1]);
            if (merc != null)
            {
                role.Push(new W2C_MERCENARY_ATTR { attrs = Attrs(role, merc), btScore = Score(role, merc), career = (byte)career });
            }
            SendSlots(role);
        }

        static void SendList(Role role)
        {
            role.Push(new W2C_MERCENARY_LIST
            {
                mercenarys = role.Mercenaries.Select(m => new INFO_MERCENARY { mercenaryId = m.Id, star = m.Star, skillSeq = m.SkillSeq }).ToList()
            });
        }

        /// <summary>Pushes the three slots (after a mercenary moves, rests, fights or changes).</summary>
        static void SendSlots(Role role)
        {
            List<INFO_MERCENARY_SLOT> slots = new List<INFO_MERCENARY_SLOT>();
            for (int i = 0; i < 3; i++)
            {
                Mercenary merc = role.Mercenaries.FirstOrDefault(m => m.Id == role.MercSlots[i]);
                slots.Add(merc == null
                    ? new INFO_MERCENARY_SLOT { career = (byte)(i + 1) }
                    : new INFO_MERCENARY_SLOT { career = (byte)(i + 1), mercenaryId = merc.Id, state = role.MercSlotStates[i], btScore = Score(role, merc), attrs = Attrs(role, merc) });
            }
            role.Push(new W2C_MERCENARY_SLOT_LIST { slots = slots });
        }

        /// <summary>Fighting puts the mercenary into its career's slot and rests the one that fought;
        /// resting rests it.</summary>
        [Request]
        static void StateChange(Session session, C2W_MERCENARY_STATE_CHANGE request)
        {
            Role role = session.Role;
            Mercenary merc = role.Mercenaries.FirstOrDefault(m => m.Id == request.mercenaryId);
            if (merc == null || (request.state != Fighting && request.state != Resting))
            {
                return;
            }
            int slot = merc.Config.career - 1;
            if (request.state == Fighting)
            {
                for (int i = 0; i < 3; i++)
                {
                    role.MercSlotStates[i] = Resting;
                }
                role.MercSlots[slot] = merc.Id;
            }
            else if (role.MercSlots[slot] != merc.Id)
            {
                return;
            }
            role.MercSlotStates[slot] = request.state;
            SendSlots(role);
        }

        /// <summary>One star up, paid with the medals and other items of the next star's row; refused
        /// (no reply) at five stars or short of any of them.</summary>
        [Request]
        static void StarUp(Session session, C2W_MERCENARY_STAR_UPGRADE request)
        {
            Role role = session.Role;
            Mercenary merc = role.Mercenaries.FirstOrDefault(m => m.Id == request.mercenaryId);
            R2CfgMercenaryUpgrade row;
            if (merc == null || merc.Star >= 5 || !R2ConfigBase<int, R2CfgMercenaryUpgrade>.dataMap.TryGetValue(merc.Id * 100 + merc.Star + 1, out row))
            {
                return;
            }
            List<int[]> cost = (row.otherRes ?? new List<string>()).Select(r => r.Split(',').Select(int.Parse).ToArray()).ToList();
            cost.Add(new[] { Medal, row.medal });
            if (cost.Any(c => role.ItemCount(c[0]) < c[1]))
            {
                return;
            }
            foreach (int[] c in cost)
            {
                role.Take(c[0], c[1]);
            }
            merc.Star++;
            merc.SkillSeq.AddRange(Unlocked(merc).Except(merc.SkillSeq));
            int slot = merc.Config.career - 1;
            if (role.MercSlots[slot] == merc.Id)
            {
                role.Push(new W2C_MERCENARY_ATTR { attrs = Attrs(role, merc), btScore = Score(role, merc), career = (byte)(slot + 1) });
            }
            SendList(role);
            SendSlots(role);
        }

        /// <summary>Keeps the order the client sends, of the mercenary's unlocked skills.</summary>
        [Request]
        static void AdjustSkills(Session session, C2W_MERCENARY_ADJUST_SKILLLIST request)
        {
            Mercenary merc = session.Role.Mercenaries.FirstOrDefault(m => m.Id == request.mercenaryId);
            if (merc != null && request.skillSeq.Count == merc.SkillSeq.Count && !request.skillSeq.Except(merc.SkillSeq).Any())
            {
                merc.SkillSeq = request.skillSeq;
            }
        }

        /// <summary>Two hours of the current map's medals (R2CfgMap.medalRate a minute, as the rush
        /// panel shows), while rushes are left today.</summary>
        [Request]
        static void MedalRush(Session session, C2W_MERCENARY_MEDAL_RUSH request)
        {
            Role role = session.Role;
            R2CfgMap map;
            if (role.MedalRushTimes <= 0 || !R2ConfigBase<int, R2CfgMap>.dataMap.TryGetValue(role.CurMapId, out map))
            {
                return;
            }
            role.MedalRushTimes--;
            role.Give(Medal, map.medalRate * 60 * 2);
            role.Push(new W2C_MERCENARY_RUSH_TIMES { restTimes = role.MedalRushTimes });
        }
    }
}
