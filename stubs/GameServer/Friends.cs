// Stand-in for the game server: friends. Each role keeps its friends and the requests other roles
// sent it; a request, an accept or a delete is pushed to the other role while it is logged in
// (W2C_FRIEND_SINGLE_INFO op 1 request, 2 now friends, 3 removed). A new role starts with two
// stand-in players as friends (each has mailed it) and a request from a third.
using System.Collections.Generic;
using System.Linq;
using LanveTo;

namespace GameServer
{
    public partial class Role
    {
        public readonly List<int> Friends = new List<int>();
        public readonly List<int> FriendRequests = new List<int>();
        /// <summary>Shown as the last logout while the role is not logged in.</summary>
        public int FriendLastSeen = Mail.Now();
    }

    public static class Friends
    {
        /// <summary>The stand-in players every new role knows: name, career, sex.</summary>
        static readonly (string Name, byte Career, byte Sex)[] s_players = { ("Torvald", 1, 1), ("Brena", 2, 0), ("Corvin", 3, 1) };

        static bool s_seeding;

        [Seed]
        static void Seed(World world, Role role)
        {
            if (s_seeding)
            {
                return;
            }
            s_seeding = true;
            List<Role> players = s_players.Select(p => world.FindRole(p.Name) ?? world.CreateRole(p.Name, p.Career, p.Sex)).ToList();
            s_seeding = false;
            foreach (Role player in players)
            {
                player.FriendLastSeen = Mail.Now() - 2 * 86400;
            }
            Link(role, players[0]);
            Link(role, players[1]);
            role.FriendRequests.Add(players[2].Id);
            Mail.Put(world, players[0], role, "Hello! Shall we fight the boss together?", Mail.Now() - 7200);
            Mail.Put(world, players[1], role, "Thanks for the help in the dungeon yesterday.", Mail.Now() - 3600);
        }

        [Entry(Order = 50)]
        static void Enter(Session session)
        {
            session.Role.FriendLastSeen = Mail.Now();
        }

        static INFO_FRIEND_ITEM Info(Role role)
        {
            return new INFO_FRIEND_ITEM
            {
                career = role.Career, lastLogout = role.Session != null ? 0 : role.FriendLastSeen, lv = role.Lv,
                name = role.Name, pid = role.Id, sex = role.Sex
            };
        }

        public static void Link(Role a, Role b)
        {
            if (!a.Friends.Contains(b.Id))
            {
                a.Friends.Add(b.Id);
            }
            if (!b.Friends.Contains(a.Id))
            {
                b.Friends.Add(a.Id);
            }
            a.FriendRequests.Remove(b.Id);
            b.FriendRequests.Remove(a.Id);
        }

        static void Push(Role to, Role about, byte op)
        {
            to.Push(new W2C_FRIEND_SINGLE_INFO { info = Info(about), op = op });
        }

        static List<INFO_FRIEND_ITEM> Infos(Session session, List<int> ids)
        {
            return ids.Select(id => session.World.FindRole(id)).Where(r => r != null).Select(Info).ToList();
        }

        [Request]
        static void List(Session session, C2W_FRIEND_LIST request)
        {
            session.Send(new W2C_FRIEND_LIST { list = Infos(session, session.Role.Friends) });
        }

        [Request]
        static void RequestList(Session session, C2W_FRIEND_REQ_LIST request)
        {
            session.Send(new W2C_FRIEND_REQ_LIST { list = Infos(session, session.Role.FriendRequests) });
        }

        [Request]
        static void Ask(Session session, C2W_FRIEND_REQUEST request)
        {
            Role role = session.Role;
            Role other = session.World.FindRole(request.pid);
            if (other == null || other == role || role.Friends.Contains(other.Id) || other.FriendRequests.Contains(role.Id))
            {
                return;
            }
            other.FriendRequests.Add(role.Id);
            Push(other, role, 1);
        }

        [Request]
        static void Accept(Session session, C2W_FRIEND_ACCEPT request)
        {
            Role role = session.Role;
            Role other = session.World.FindRole(request.pid);
            if (other == null || !role.FriendRequests.Contains(other.Id))
            {
                return;
            }
            Link(role, other);
            Push(role, other, 2);
            Push(other, role, 2);
        }

        [Request]
        static void Delete(Session session, C2W_FRIEND_DELETE request)
        {
            Role role = session.Role;
            foreach (int id in request.pid)
            {
                Role other = session.World.FindRole(id);
                if (other != null && role.Friends.Remove(id))
                {
                    other.Friends.Remove(role.Id);
                    Push(role, other, 3);
                    Push(other, role, 3);
                }
            }
        }

        [Request]
        static void ClearRequests(Session session, C2W_FRIEND_CLEAR_REQS request)
        {
            session.Role.FriendRequests.Clear();
        }
    }
}
