// Stand-in for the game server: the rankings (job J35) of the world's roles and the arena robots,
// and another player's profile (job J36). Categories (RankingLogic.RankType): 1 battle score,
// 2-4 the warriors, assassins and mages, 5 the arena ladder, 6 level; 8 is the overview: the leader
// of each of 1-6. Robots (career and hero 0, pid the monster id) are in 1, 5 and 6.
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public static class Ranking
    {
        static INFO_RANK_ITEM Item(World world, int id, int category)
        {
            R2CfgMonster robot = Arena.Robot(id);
            Role role = robot == null ? world.FindRole(id) : null;
            short lv = robot != null ? (short)robot.lv : role.Lv;
            return new INFO_RANK_ITEM
            {
                career = robot != null ? (byte)0 : role.Career, gName = "", hero = robot != null ? (byte)0 : role.Career, lv = lv,
                mainVal = category == 6 ? lv : Arena.Score(world, id), name = robot != null ? "" : role.Name, pid = id, rid = category,
                sex = robot != null ? (byte)1 : role.Sex, sign = robot != null ? "" : role.Sign,
            };
        }

        static List<INFO_RANK_ITEM> List(World world, int category)
        {
            List<int> ladder = world.Ladder;
            IEnumerable<int> ids = category == 5 ? ladder
                : category == 1 ? ladder.OrderByDescending(id => Arena.Score(world, id))
                : category == 6 ? ladder.OrderByDescending(id => Item(world, id, 6).lv).ThenByDescending(id => Arena.Score(world, id))
                : world.Roles.Where(r => r.Career == category - 1).OrderByDescending(r => r.BattleScore()).Select(r => r.Id);
            return ids.Take(50).Select(id => Item(world, id, category)).ToList();
        }

        [Request]
        static void Get(Session session, C2W_RANK_REQ request)
        {
            List<INFO_RANK_ITEM> list = request.rank == 8
                ? Enumerable.Range(1, 6).Select(c => List(session.World, c).FirstOrDefault()).Where(i => i != null).ToList()
                : List(session.World, request.rank);
            session.Send(new W2C_RANK_COMM { list = list, rank = request.rank });
        }

        /// <summary>Another role's profile: what its hero wears, its souls and its attributes.</summary>
        [Request]
        static void RoleInfo(Session session, C2W_ROLE_INFO_REQ request)
        {
            Role role = session.World.FindRole(request.pid);
            if (role == null)
            {
                return;
            }
            List<INFO_EQUIP> worn;
            session.Send(new W2C_ROLE_INFO_RET
            {
                accId = role.Id, attrs = role.Attributes(), btScore = role.BattleScore(), career = role.Career,
                equips = role.Worn.TryGetValue(role.Id, out worn) ? worn : new List<INFO_EQUIP>(), guildName = "", hero = role.Career,
                lv = role.Lv, name = role.Name, sex = role.Sex, sign = role.Sign, souls = role.Souls, viplv = role.VipLv,
            });
        }
    }
}
