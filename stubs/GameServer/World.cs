// Stand-in for the game server: the world's state, kept in memory for the run. Each area adds its
// own part of a role with `partial class Role` (of the world with `partial class World`), seeds it
// with a [Seed] method at role creation, and pushes what the client reads at entry with an [Entry]
// method.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LanveTo;

namespace GameServer
{
    /// <summary>Marks `static void M(World world, Role role)`, run when a role is created.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class SeedAttribute : Attribute
    {
    }

    /// <summary>Marks `static void M(Session session)`, run in `Order` after the account info at entry.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class EntryAttribute : Attribute
    {
        public int Order;
    }

    public class Account
    {
        public string Name;
        public Role Role;
        public Session Session;
    }

    public partial class Role
    {
        public int Id;
        public string Name;
        public byte Career;
        public byte Sex;
        public short Lv = 1;
        public long Exp;
        public long Gold = 100000;
        public int Diamond = 2000;
        public int Melt;
        public int Honor = 1000;
        public int Prestige;
        public int GuildGold;
        public int SkillExp = 1000;
        public int VipExp;
        public byte VipLv;
        public string Sign = "";
        public short CurMapId = 1;
        public short MaxMapId = 1;
        public short MaxStay;
        /// <summary>The account's session while it is logged in; null for the world's other players.</summary>
        public Session Session;
    }

    public partial class World
    {
        static List<MethodInfo> Marked<T>() where T : Attribute
        {
            return typeof(World).Assembly.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(m => m.GetCustomAttribute<T>() != null).ToList();
        }

        static readonly List<MethodInfo> s_seeds = Marked<SeedAttribute>();
        static readonly List<MethodInfo> s_entries = Marked<EntryAttribute>().OrderBy(m => m.GetCustomAttribute<EntryAttribute>().Order).ToList();

        public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        public readonly List<Role> Roles = new List<Role>();
        int m_nextId = 10001;

        public int NextId()
        {
            return m_nextId++;
        }

        public Role CreateRole(string name, byte career, byte sex)
        {
            Role role = new Role { Id = NextId(), Name = name, Career = career, Sex = sex };
            Roles.Add(role);
            foreach (MethodInfo seed in s_seeds)
            {
                seed.Invoke(null, new object[] { this, role });
            }
            return role;
        }

        public Role FindRole(int id)
        {
            return Roles.FirstOrDefault(r => r.Id == id);
        }

        public Role FindRole(string name)
        {
            return Roles.FirstOrDefault(r => r.Name == name);
        }

        /// <summary>Puts the session's role into the world: the account info, then every [Entry] push.</summary>
        public void Enter(Session session)
        {
            Role role = session.Role;
            role.Session = session;
            session.Send(new W2C_ACCOUNT_INFO
            {
                accId = role.Id, career = role.Career, curMapId = role.CurMapId, diamond = role.Diamond, expr = role.Exp,
                gold = role.Gold, guildGold = role.GuildGold, guildName = "", honor = role.Honor, lv = role.Lv,
                maxMapId = role.MaxMapId, maxStay = role.MaxStay, melt = role.Melt, prestige = role.Prestige,
                roleName = role.Name, sex = role.Sex, sign = role.Sign, skillExpr = role.SkillExp,
                tmServer = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), vipexp = role.VipExp, viplv = role.VipLv
            });
            foreach (MethodInfo entry in s_entries)
            {
                entry.Invoke(null, new object[] { session });
            }
        }

        public void Left(Session session)
        {
            if (session.Role != null && session.Role.Session == session)
            {
                session.Role.Session = null;
            }
            if (session.Account != null && session.Account.Session == session)
            {
                session.Account.Session = null;
            }
        }
    }
}
