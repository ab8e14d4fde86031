// Stand-in for the game server: the idle battle and the maps (jobs J10-J15). The role's map and the
// latest map whose boss it beat; the idle fights the client plays (W2C_IDLE_ONLINE every
// R2CfgMap.avgTime seconds while the role is in the world, each paying the map's gold and exp, as
// the settings panel counts them an hour, without tips, if World.IdlePays); the idle rewards of the
// time away (the offline report at entry) and of a rush (free charges, then bought for R2CfgCounter
// diamonds); the story dialogs seen; elite stages with their daily attempts. A battle is simple
// numbers: the role wins if its battle score reaches the map's R2CfgMap.score; then each hit of its
// side fells the target, while the other side's hits take their attack off and fell no one.
using System;
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        public byte RushCnt = 1;
        public short RushPoint;
        public short RushBuy;
        public short EliteTimes = 5;
        /// <summary>The furthest elite map open to the role.</summary>
        public short EliteMaxMapId = 101;
        /// <summary>The furthest elite map beaten (0 none); those up to it are swept.</summary>
        public short EliteSweepMapId;
        /// <summary>Maps whose story dialog the role has seen.</summary>
        public readonly List<short> Dramas = new List<short>();
        /// <summary>When the role left the world; the next entry reports the idle fights since.</summary>
        public DateTime? IdleLeftAt;
        public System.Threading.Timer IdleTimer;
    }

    public partial class World
    {
        /// <summary>Whether the idle fights while online pay (the job tests' harness turns it off: the gold and exp they count stay put).</summary>
        public bool IdlePays = true;
    }

    public static class Battle
    {
        const byte Common = (byte)BattleType.Boss;
        const byte Elite = (byte)BattleType.Elite;
        const int EliteTicket = 10021;
        const int ElitePrice = 20;
        const int RushSeconds = 1800;
        /// <summary>Idle time that brings one drop.</summary>
        const int DropSeconds = 300;
        const int MaxAwaySeconds = 8 * 3600;

        [Seed]
        static void Seed(World world, Role role)
        {
            role.Give(EliteTicket, 2);
        }

        /// <summary>The rush charges, elite attempts and seen dialogs; the offline report if the role was
        /// away a minute or more; then the idle fights start.</summary>
        [Entry(Order = 60)]
        static void Entry(Session session)
        {
            Role role = session.Role;
            session.Send(RushInfo(role));
            session.Send(EliteInfo(role));
            session.Send(new W2C_DRAMA_INFO { mapArr = role.Dramas.ToList() });
            if (role.IdleLeftAt.HasValue)
            {
                int away = (int)Math.Min((DateTime.UtcNow - role.IdleLeftAt.Value).TotalSeconds, MaxAwaySeconds);
                role.IdleLeftAt = null;
                if (away >= 60)
                {
                    session.Send(Idle(role, away, 1));
                }
            }
            StartIdle(session);
        }

        /// <summary>Pushes an idle fight every avgTime seconds of the role's map, with its gold and exp,
        /// until the session leaves the world; a role that logged out is marked away from then.</summary>
        static void StartIdle(Session session)
        {
            Role role = session.Role;
            if (role.IdleTimer != null)
            {
                role.IdleTimer.Dispose();
            }
            System.Threading.Timer timer = null;
            timer = new System.Threading.Timer(state =>
            {
                lock (session.World)
                {
                    if (role.IdleTimer != timer)
                    {
                        return;
                    }
                    if (role.Session != session)
                    {
                        timer.Dispose();
                        role.IdleTimer = null;
                        if (role.Session == null)
                        {
                            role.IdleLeftAt = DateTime.UtcNow;
                        }
                        return;
                    }
                    session.Send(new W2C_IDLE_ONLINE());
                    if (session.World.IdlePays)
                    {
                        role.Give(1, Map(role.CurMapId).gold, 2);
                        role.Give(7, Map(role.CurMapId).expr, 2);
                    }
                    timer.Change(FightMs(role), System.Threading.Timeout.Infinite);
                }
            });
            role.IdleTimer = timer;
            timer.Change(FightMs(role), System.Threading.Timeout.Infinite);
        }

        static int FightMs(Role role)
        {
            return Math.Max(1, Map(role.CurMapId).avgTime) * 1000;
        }

        static R2CfgMap Map(int id)
        {
            R2CfgMap map;
            R2ConfigBase<int, R2CfgMap>.dataMap.TryGetValue(id, out map);
            return map;
        }

        /// <summary>The furthest map open: the one after the latest beaten (the current one before any).</summary>
        static R2CfgMap Frontier(Role role)
        {
            R2CfgMap latest = Map(role.MaxMapId);
            return latest == null ? Map(role.CurMapId) : Map(latest.nextId) ?? latest;
        }

        static void Error(Session session, int code)
        {
            session.Send(new W2C_SERVER_ERROR { errcode = code, etype = 1 });
        }

        static W2C_MAP_CHANGE MapChange(Role role)
        {
            return new W2C_MAP_CHANGE { curMapId = role.CurMapId, maxMapId = role.MaxMapId, maxStay = role.MaxStay };
        }

        static W2C_RUSH_POINT_INFO RushInfo(Role role)
        {
            return new W2C_RUSH_POINT_INFO { rushCnt = role.RushCnt, rushPoint = role.RushPoint, rushBuy = role.RushBuy };
        }

        static W2C_ELITE_INFOS EliteInfo(Role role)
        {
            return new W2C_ELITE_INFOS { times = role.EliteTimes, price = ElitePrice, maxEliteMapId = role.EliteMaxMapId, maxSweepMapId = role.EliteSweepMapId };
        }

        /// <summary>Moves the role to an open normal map; its boss progress starts again.</summary>
        [Request]
        static void ChangeMap(Session session, C2W_CHANGE_MAP request)
        {
            Role role = session.Role;
            R2CfgMap map = Map(request.mapId);
            if (map == null || map.mapType != 1 || map.index > Frontier(role).index)
            {
                Error(session, 1011);
                return;
            }
            role.CurMapId = request.mapId;
            role.MaxStay = 0;
            session.Send(MapChange(role));
        }

        /// <summary>Fights the boss of the frontier map; a win beats that map and moves the role on to
        /// the next one.</summary>
        [Request]
        static void BossFight(Session session, C2W_BOSS_FIGHT request)
        {
            Role role = session.Role;
            R2CfgMap map = Frontier(role);
            if (map == null || map.mapId != request.mapId || map.mapId == role.MaxMapId)
            {
                Error(session, 1011);
                return;
            }
            List<int[]> awards = new List<int[]> { new[] { 1, map.gold * 10 }, new[] { 7, map.expr * 10 }, new[] { 10087, 5 * map.medalRate } };
            if (Fight(session, Common, map, awards))
            {
                role.MaxMapId = (short)map.mapId;
                role.CurMapId = (short)(Map(map.nextId) != null ? map.nextId : map.mapId);
                role.MaxStay = 0;
                session.Send(MapChange(role));
            }
        }

        [Request]
        static void Drama(Session session, C2W_DRAMA_UPDATE request)
        {
            if (!session.Role.Dramas.Contains(request.mapId))
            {
                session.Role.Dramas.Add(request.mapId);
            }
        }

        /// <summary>rtype 0 spends a free charge, 1 buys a rush for the next R2CfgCounter price.</summary>
        [Request]
        static void Rush(Session session, C2W_IDLE_RUSH request)
        {
            Role role = session.Role;
            if (request.rtype == 0)
            {
                if (role.RushCnt == 0)
                {
                    Error(session, 2002);
                    return;
                }
                role.RushCnt--;
            }
            else
            {
                R2CfgCounter counter;
                if (!R2ConfigBase<int, R2CfgCounter>.dataMap.TryGetValue(role.RushBuy + 1, out counter))
                {
                    Error(session, 2803);
                    return;
                }
                if (!role.Pay(2, counter.diamondRush))
                {
                    return;
                }
                role.RushBuy++;
            }
            session.Send(Idle(role, RushSeconds, 2));
            session.Send(RushInfo(role));
        }

        /// <summary>An elite map beaten before is swept (the win at once, cType 2); the open one is
        /// fought (the result comes after the battle, cType 1). Either takes an attempt.</summary>
        [Request]
        static void EliteChallenge(Session session, C2W_ELITE_CHALLENGE request)
        {
            Role role = session.Role;
            R2CfgMap map = Map(request.mapId);
            if (map == null || map.mapType == 1 || map.index > Map(role.EliteMaxMapId).index)
            {
                Error(session, 1011);
                return;
            }
            if (role.EliteTimes <= 0)
            {
                Error(session, 2002);
                return;
            }
            role.EliteTimes--;
            W2C_ELITE_CHALLENGE_WIN win = new W2C_ELITE_CHALLENGE_WIN
            {
                cType = 2, mapid = request.mapId, gold = map.gold, expr = map.expr, strenCrystal = 2 * map.index,
                equip = (short)(20000 + role.Career * 1000 + (map.ContainerID == 1 ? 201 : 301))
            };
            List<int[]> awards = new List<int[]> { new[] { 1, win.gold }, new[] { 7, win.expr }, new[] { (int)win.equip, 1 }, new[] { 10001, win.strenCrystal } };
            int swept = role.EliteSweepMapId == 0 ? 0 : Map(role.EliteSweepMapId).index;
            if (map.index > swept)
            {
                if (!Fight(session, Elite, map, awards))
                {
                    session.Send(new W2C_ELITE_CHALLENGE_LOSE { mapid = request.mapId });
                    session.Send(EliteInfo(role));
                    return;
                }
                win.cType = 1;
                role.EliteSweepMapId = request.mapId;
                if (Map(map.nextId) != null)
                {
                    role.EliteMaxMapId = (short)map.nextId;
                }
            }
            else
            {
                Give(role, awards);
            }
            session.Send(win);
            session.Send(EliteInfo(role));
        }

        /// <summary>addType 1 uses an elite ticket, 2 pays ElitePrice diamonds.</summary>
        [Request]
        static void EliteAddTimes(Session session, C2W_ELITE_ADD_TIMES request)
        {
            Role role = session.Role;
            bool added = request.addType == 1 ? role.Take(EliteTicket, 1) : role.Pay(2, ElitePrice);
            if (request.addType == 1 && !added)
            {
                Error(session, 1005);
            }
            if (added)
            {
                role.EliteTimes++;
            }
            session.Send(EliteInfo(role));
        }

        static void Give(Role role, List<int[]> awards)
        {
            foreach (int[] award in awards)
            {
                role.Give(award[0], award[1]);
            }
        }

        /// <summary>
        /// The idle fights of seconds on the role's map (itype 1 time away, 2 a rush): their gold and
        /// experience, and a drop every DropSeconds; dropped equipment of a quality the role sells
        /// automatically is sold for its price. All of it is given to the role, without tips (the
        /// report shows them).
        /// </summary>
        static W2C_IDLE_OFFLINE Idle(Role role, int seconds, byte itype)
        {
            R2CfgMap map = Map(role.CurMapId);
            int battles = seconds / Math.Max(1, map.avgTime);
            W2C_IDLE_OFFLINE report = new W2C_IDLE_OFFLINE { itype = itype, useSec = seconds, battle = battles, gold = battles * map.gold, expr = battles * map.expr };
            int c = 20000 + role.Career * 1000;
            int[] drops = map.ContainerID == 1 ? new[] { c + 101, 10005, c + 201, 10006, c + 102, 10001 } : new[] { c + 301, 10041, c + 202, 10044, c + 103, 10021 };
            for (int i = 0; i < Math.Min(seconds / DropSeconds, 10); i++)
            {
                int itemId = drops[i % drops.Length];
                R2CfgItem item = R2ConfigBase<int, R2CfgItem>.dataMap[itemId];
                if (item.typeID == 1 && role.AutoSell[item.quality - 1] == 1)
                {
                    report.sellGold += item.price;
                    continue;
                }
                report.drops.Add((short)itemId);
                role.Give(itemId, 1, 2);
            }
            report.gold += report.sellGold;
            role.Give(1, report.gold, 2);
            role.Give(7, report.expr, 2);
            return report;
        }

        /// <summary>
        /// Plays a battle of the role (the hero, and the mercenary sent to fight) against the map's
        /// monsters (R2CfgMap.monsters, boss first) with the awards (item id and count), which are
        /// shown and given when the role wins. True if it wins.
        /// </summary>
        public static bool Fight(Session session, byte btype, R2CfgMap map, List<int[]> awards)
        {
            Role role = session.Role;
            List<Fighter> fighters = new List<Fighter> { Hero(role, 1) };
            for (int slot = 0; slot < role.MercSlots.Length; slot++)
            {
                R2CfgMercenary merc;
                if (role.MercSlotStates[slot] == MercOpListenerType.FIGHTING && R2ConfigBase<int, R2CfgMercenary>.dataMap.TryGetValue(role.MercSlots[slot], out merc))
                {
                    fighters.Add(new Fighter
                    {
                        Entity = new INFO_ENTITY { objId = merc.mercenaryID, pos = 3, side = 1, oType = 2, career = (byte)merc.career, lv = (byte)role.Lv, name = "", hp = Attr(merc.extraAttrs, 12), mp = 100 },
                        AttackMin = Attr(merc.extraAttrs, 17), AttackMax = Attr(merc.extraAttrs, 18)
                    });
                    break;
                }
            }
            for (int i = 0; i < map.monsters.Count && i < 3; i++)
            {
                fighters.Add(Monster(R2ConfigBase<int, R2CfgMonster>.dataMap[map.monsters[i]], (byte)(2 * i + 2)));
            }
            bool won = role.BattleScore() >= map.score;
            Play(session, btype, (short)map.mapId, fighters, won, won ? awards.Select(a => new INFO_RESOURCE { resId = (short)a[0], count = a[1] }).ToList() : new List<INFO_RESOURCE>());
            if (won)
            {
                Give(role, awards);
            }
            return won;
        }

        public class Fighter
        {
            public INFO_ENTITY Entity;
            public int AttackMin;
            public int AttackMax;
        }

        /// <summary>A role's hero at pos (odd on the session role's side 1, even on the other side 2).</summary>
        public static Fighter Hero(Role role, byte pos)
        {
            return new Fighter
            {
                Entity = new INFO_ENTITY
                {
                    objId = role.Id, pos = pos, side = (byte)(2 - pos % 2), oType = 1, career = role.Career, sex = role.Sex, lv = (byte)role.Lv, name = role.Name,
                    hp = role.Attribute(AttrEnum.ATTR_MAXHP), mp = role.Attribute(AttrEnum.ATTR_MAXMP)
                },
                AttackMin = role.Attribute(AttrEnum.ATTR_ATT_MIN), AttackMax = role.Attribute(AttrEnum.ATTR_ATT_MAX)
            };
        }

        public static Fighter Monster(R2CfgMonster monster, byte pos)
        {
            return new Fighter
            {
                Entity = new INFO_ENTITY { objId = monster.monsterId, pos = pos, side = 2, oType = 3, lv = (byte)monster.lv, name = "", hp = Attr(monster.attr, 12), mp = Attr(monster.attr, 15) },
                AttackMin = Attr(monster.attr, 17), AttackMax = Attr(monster.attr, 18)
            };
        }

        /// <summary>
        /// Sends a battle as the client plays it: the head, the rounds and the tail with the awards
        /// shown. Each round every standing fighter, in pos order, hits the first standing one of the
        /// other side: the winning side's hits fell the target, the other side's take their attack off
        /// and fell no one.
        /// </summary>
        public static void Play(Session session, byte btype, short mapId, List<Fighter> fighters, bool won, List<INFO_RESOURCE> awards)
        {
            session.Send(new W2C_BATTLE_HEAD { btype = btype, mapId = mapId, objArray = fighters.Select(f => f.Entity).ToList() });
            Dictionary<Fighter, int> hp = fighters.ToDictionary(f => f, f => f.Entity.hp);
            Func<bool, bool> standing = own => fighters.Any(f => (f.Entity.pos % 2 == 1) == own && hp[f] > 0);
            for (short round = 1; standing(true) && standing(false); round++)
            {
                W2C_BATTLE_ROUND msg = new W2C_BATTLE_ROUND { round = round };
                foreach (Fighter fighter in fighters.OrderBy(f => f.Entity.pos))
                {
                    bool own = fighter.Entity.pos % 2 == 1;
                    Fighter target = fighters.Where(f => (f.Entity.pos % 2 == 1) != own && hp[f] > 0).OrderBy(f => f.Entity.pos).FirstOrDefault();
                    if (hp[fighter] <= 0 || target == null)
                    {
                        continue;
                    }
                    int damage = own == won ? hp[target] : Math.Min(session.Role.Rng.Next(fighter.AttackMin, fighter.AttackMax + 1), hp[target] - 1);
                    hp[target] -= damage;
                    msg.actions.Add(Hit(fighter.Entity.pos, target.Entity.pos, damage));
                }
                session.Send(msg);
            }
            session.Send(new W2C_BATTLE_TAIL { isWin = (byte)(won ? 1 : 0), awards = awards });
        }

        /// <summary>A basic attack (skill 1, node type 1) that takes damage off the target's HP.</summary>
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

        /// <summary>The value of attribute id in a config's "id,value" list, 0 if absent.</summary>
        static int Attr(List<string> attrs, int id)
        {
            string found = attrs.FirstOrDefault(a => a.Split(',')[0] == id.ToString());
            return found == null ? 0 : int.Parse(found.Split(',')[1]);
        }
    }
}
