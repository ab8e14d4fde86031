// Stand-in for the game server: the arena (job J34). The world's ladder holds the five robots of
// R2CfgMonster (9005 the champion on top) and then every role in the order it was made. A role has 5
// challenges a day (more for diamonds) and waits 10 minutes after each (less for diamonds); the
// higher battle score wins, a winner below its opponent takes its place, and a fight pays honor.
using System;
using System.Collections.Generic;
using System.Linq;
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

    public partial class World
    {
        /// <summary>The arena ladder: role ids and robot (monster) ids, best rank first.</summary>
        public readonly List<int> Ladder = new List<int> { 9005, 9004, 9003, 9002, 9001 };
    }

    public static class Arena
    {
        public static R2CfgMonster Robot(int id)
        {
            R2CfgMonster monster;
            return R2ConfigBase<int, R2CfgMonster>.dataMap.TryGetValue(id, out monster) && monster.mType == 3 ? monster : null;
        }

        /// <summary>The battle score of a role or a robot.</summary>
        public static int Score(World world, int id)
        {
            R2CfgMonster robot = Robot(id);
            if (robot == null)
            {
                return world.FindRole(id).BattleScore();
            }
            return Role.BattleScore(robot.attr.Select(a => a.Split(',')).Select(a => new INFO_ATTR { attrId = byte.Parse(a[0]), attrVal = int.Parse(a[1]) }));
        }

        [Seed]
        static void Seed(World world, Role role)
        {
            world.Ladder.Add(role.Id);
        }

        static INFO_ENEMY Enemy(World world, int id)
        {
            short rank = (short)(world.Ladder.IndexOf(id) + 1);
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
            List<int> ladder = session.World.Ladder;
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
            List<int> ladder = session.World.Ladder;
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

        /// <summary>The fight of the role (pos 1) and its opponent (pos 2), played as Battle plays one;
        /// the tail shows the honor.</summary>
        static void Fight(Session session, int opponent, bool win, int honor)
        {
            R2CfgMonster robot = Robot(opponent);
            List<Battle.Fighter> fighters = new List<Battle.Fighter>
            {
                Battle.Hero(session.Role, 1), robot == null ? Battle.Hero(session.World.FindRole(opponent), 2) : Battle.Monster(robot, 2)
            };
            Battle.Play(session, (byte)BattleType.Arena, 0, fighters, win, new List<INFO_RESOURCE> { new INFO_RESOURCE { resId = 3, count = honor } });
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
