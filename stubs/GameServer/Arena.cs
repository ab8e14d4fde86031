// Stand-in for the game server: the arena (job J34). The world's ladder holds the five robots of
// R2CfgMonster (9005 the champion on top) and then every role in the order it was made. A role has 5
// challenges a day (more for diamonds) and waits 10 minutes after each (less for diamonds); the
// higher battle score wins, a winner below its opponent takes its place, and a fight pays honor.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        public short ArenaTimes;
        public short ArenaBuyTimes;
        public DateTime ArenaDay;
        public DateTime ArenaCdEnd;

        public short ArenaCd
        {
            get { return (short)Math.Max(0, Math.Ceiling((ArenaCdEnd - DateTime.Now).TotalSeconds)); }
        }
    }

    public static class Arena
    {
        static readonly ConditionalWeakTable<World, List<int>> s_ladders = new ConditionalWeakTable<World, List<int>>();

        /// <summary>Role ids and robot (monster) ids, best rank first.</summary>
        public static List<int> Ladder(World world)
        {
            return s_ladders.GetValue(world, w => new List<int> { 9005, 9004, 9003, 9002, 9001 });
        }

        public static R2CfgMonster Robot(int id)
        {
            R2CfgMonster monster;
            return R2ConfigBase<int, R2CfgMonster>.dataMap.TryGetValue(id, out monster) && monster.mType == 3 ? monster : null;
        }

        /// <summary>The battle score of a role or a robot (whose attributes are weighed as Role.BattleScore weighs a role's).</summary>
        public static int Score(World world, int id)
        {
            R2CfgMonster robot = Robot(id);
            if (robot == null)
            {
                return world.FindRole(id).BattleScore();
            }
            return robot.attr.Select(a => a.Split(',').Select(int.Parse).ToArray())
                .Sum(a => a[0] == (int)AttrEnum.ATTR_MAXHP ? a[1] / 2 : a[0] == (int)AttrEnum.ATTR_ATT_MAX ? a[1] * 5 : a[1]);
        }

        [Seed]
        static void Seed(World world, Role role)
        {
            Ladder(world).Add(role.Id);
        }

        static INFO_ENEMY Enemy(World world, int id)
        {
            short rank = (short)(Ladder(world).IndexOf(id) + 1);
            R2CfgMonster robot = Robot(id);
            if (robot != null)
            {
                return new INFO_ENEMY { accId = id, roleName = "", rank = rank, lv = (short)robot.lv, btScore = Score(world, id), guildName = "", career = 1, sex = 1, isRobot = 1, sign = "", hero = 1 };
            }
            Role role = world.FindRole(id);
            return new INFO_ENEMY { accId = id, roleName = role.Name, rank = rank, lv = role.Lv, btScore = role.BattleScore(), guildName = "", career = role.Career, sex = role.Sex, sign = role.Sign, hero = role.Career };
        }

        /// <summary>The role's arena: three opponents among the ten above it (the nearest, one halfway
        /// and the farthest), or the nearest others near the top.</summary>
        static INFO_ARENA Info(Session session)
        {
            Role role = session.Role;
            if (role.ArenaDay != DateTime.Today)
            {
                role.ArenaDay = DateTime.Today;
                role.ArenaTimes = 5;
                role.ArenaBuyTimes = 0;
            }
            List<int> ladder = Ladder(session.World);
            int rank = ladder.IndexOf(role.Id) + 1;
            List<int> above = ladder.Take(rank - 1).Reverse().Take(10).ToList();
            List<int> picks = above.Count >= 3
                ? new List<int> { above[0], above[above.Count / 2], above[above.Count - 1] }
                : above.Concat(ladder.Skip(rank)).Take(3).ToList();
            return new INFO_ARENA
            {
                rank = (short)rank, times = role.ArenaTimes, buyTimes = role.ArenaBuyTimes, cd = role.ArenaCd,
                enemys = picks.Select(id => Enemy(session.World, id)).ToList(),
            };
        }

        [Request]
        static void Get(Session session, C2W_ARENA request)
        {
            session.Send(new W2C_ARENA { arena = Info(session) });
        }

        /// <summary>A challenge during the cooldown, without attempts or of someone not in the ladder
        /// is refused (result 2: the client goes back to its idle fight).</summary>
        [Request]
        static void Challenge(Session session, C2W_CHALLENGE request)
        {
            Role role = session.Role;
            List<int> ladder = Ladder(session.World);
            INFO_ARENA before = Info(session);
            if (role.ArenaCd > 0 || role.ArenaTimes <= 0 || !ladder.Contains(request.accId) || request.accId == role.Id)
            {
                session.Send(new W2C_CHALLENGE { arena = before, result = 2 });
                return;
            }
            bool win = role.BattleScore() >= Score(session.World, request.accId);
            int mine = ladder.IndexOf(role.Id), theirs = ladder.IndexOf(request.accId);
            if (win && theirs < mine)
            {
                ladder[mine] = request.accId;
                ladder[theirs] = role.Id;
            }
            role.ArenaTimes--;
            role.ArenaCdEnd = DateTime.Now.AddMinutes(10);
            session.Send(new W2C_CHALLENGE { arena = Info(session), result = (byte)(win ? 1 : 0) });
            int honor = win ? 50 : 10;
            Fight(session, request.accId, win, honor);
            role.AddHonor(honor);
        }

        /// <summary>The fight as the battle messages play it (Battle.Fight plays a map's monsters, not a
        /// role): the role (pos 1) hits the opponent (pos 2), felling it if the role wins, else taking
        /// its attack off and being felled in turn; the tail shows the honor.</summary>
        static void Fight(Session session, int opponent, bool win, int honor)
        {
            R2CfgMonster robot = Robot(opponent);
            INFO_ENTITY mine = Entity(session.Role, 1), theirs = robot == null ? Entity(session.World.FindRole(opponent), 2) : new INFO_ENTITY
            {
                objId = opponent, pos = 2, side = 2, oType = 3, lv = (byte)robot.lv, name = "", hp = Stat(robot, AttrEnum.ATTR_MAXHP), mp = Stat(robot, AttrEnum.ATTR_MAXMP),
            };
            session.Send(new W2C_BATTLE_HEAD { btype = (byte)BattleType.Arena, objArray = new List<INFO_ENTITY> { mine, theirs } });
            W2C_BATTLE_ROUND round = new W2C_BATTLE_ROUND { round = 1 };
            round.actions.Add(Hit(1, 2, win ? theirs.hp : Math.Min(Stat(session.Role, AttrEnum.ATTR_ATT_MAX), theirs.hp - 1)));
            if (!win)
            {
                round.actions.Add(Hit(2, 1, mine.hp));
            }
            session.Send(round);
            session.Send(new W2C_BATTLE_TAIL { isWin = (byte)(win ? 1 : 0), awards = new List<INFO_RESOURCE> { new INFO_RESOURCE { resId = 3, count = honor } } });
        }

        static INFO_ENTITY Entity(Role role, byte pos)
        {
            return new INFO_ENTITY
            {
                objId = role.Id, pos = pos, side = pos, oType = 1, career = role.Career, sex = role.Sex, lv = (byte)role.Lv, name = role.Name,
                hp = Stat(role, AttrEnum.ATTR_MAXHP), mp = Stat(role, AttrEnum.ATTR_MAXMP),
            };
        }

        static int Stat(Role role, AttrEnum id)
        {
            return role.Attributes().First(a => a.attrId == (byte)id).attrVal;
        }

        static int Stat(R2CfgMonster robot, AttrEnum id)
        {
            string found = robot.attr.FirstOrDefault(a => a.StartsWith((int)id + ","));
            return found == null ? 0 : int.Parse(found.Split(',')[1]);
        }

        /// <summary>A basic attack (skill 1, node type 1) taking damage off the target's HP.</summary>
        static INFO_ACTION Hit(byte pos, byte target, int damage)
        {
            INFO_TARGET_HIT hit = new INFO_TARGET_HIT { pos = target };
            hit.effects.Add(new INFO_EFFECT { etype = 4, val = damage });
            INFO_ACT_NODE node = new INFO_ACT_NODE { nodeId = 1 };
            node.targets.Add(hit);
            INFO_SKILL skill = new INFO_SKILL { skillId = 1, skillLv = 1 };
            skill.nodes.Add(node);
            INFO_ACTION action = new INFO_ACTION { pos = pos };
            action.skills.Add(skill);
            return action;
        }

        [Request]
        static void BuyTimes(Session session, C2W_CHALLENGE_TIMES request)
        {
            Role role = session.Role;
            Info(session);
            if (role.Pay(2, 50 * ((role.ArenaBuyTimes + 3) / 3)))
            {
                role.ArenaTimes++;
                role.ArenaBuyTimes++;
                session.Send(new W2C_CHALLENGE_TIMES { buyTimes = role.ArenaBuyTimes, times = role.ArenaTimes });
            }
        }

        [Request]
        static void BuyCd(Session session, C2W_CHALLENGE_CD request)
        {
            Role role = session.Role;
            if (role.ArenaCd > 0 && role.Pay(2, 10 * (int)Math.Ceiling(role.ArenaCd / 60.0)))
            {
                role.ArenaCdEnd = DateTime.Now;
                session.Send(new W2C_CHALLENGE_CD { cd = 0 });
            }
        }
    }
}
