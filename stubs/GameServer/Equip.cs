// Stand-in for the game server: wearing equipment on the hero and on the mercenaries (J20), whose
// attributes then gain those of the pieces they wear and are pushed again; and working a piece
// (J24-J26): strengthening, rerolling its attributes, gem sockets, gems in and out (a worn piece's
// wearer gets its attributes pushed again after a change), and composing and decomposing gems.
using System;
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;
using UnityEngine;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>Rerolled attributes waiting to be saved or dropped, by piece guid.</summary>
        public readonly Dictionary<int, List<INFO_ATTR>> RerolledAttrs = new Dictionary<int, List<INFO_ATTR>>();

        /// <summary>Puts a bag piece on the wearer (roleId); returns the piece it replaces on that body part, or null.</summary>
        public INFO_EQUIP Wear(INFO_EQUIP piece, int roleId)
        {
            int part = Part(piece);
            INFO_EQUIP off = Equips.FirstOrDefault(e => e.roleId == roleId && Part(e) == part);
            if (off != null)
            {
                off.roleId = 0;
            }
            piece.roleId = roleId;
            return off;
        }

        static int Part(INFO_EQUIP piece)
        {
            return R2ConfigBase<int, R2CfgItem>.dataMap[piece.itemId].bodyParts;
        }

        /// <summary>attrs plus the attributes of the pieces the wearer (roleId) wears, as the item detail
        /// shows them: the main ones at the strengthen level's rate, the rolled ones and the gems'.</summary>
        public List<INFO_ATTR> WithWorn(IEnumerable<INFO_ATTR> attrs, int roleId)
        {
            List<INFO_ATTR> all = attrs.ToList();
            foreach (INFO_EQUIP piece in Equips.Where(e => e.roleId == roleId))
            {
                R2CfgItem cfg = R2ConfigBase<int, R2CfgItem>.dataMap[piece.itemId];
                float rate = R2ConfigBase<int, R2CfgStrengthen>.dataMap[piece.strenLv].strenRate[cfg.quality - 1];
                all.Add(new INFO_ATTR { attrId = (byte)cfg.mainAttrID1, attrVal = (int)Math.Floor(cfg.mainAttrVal1 * rate) });
                all.Add(new INFO_ATTR { attrId = (byte)cfg.mainAttrID2, attrVal = (int)Math.Floor(cfg.mainAttrVal2 * rate) });
                all.AddRange(piece.rdmAttrs);
                all.AddRange(piece.gem.Where(g => g != 0).Select(g => R2ConfigBase<int, R2CfgItem>.dataMap[g])
                    .Select(g => new INFO_ATTR { attrId = (byte)g.mainAttrID1, attrVal = g.mainAttrVal1 }));
            }
            return Summed(all);
        }

        /// <summary>One attribute for each id (but 0), the sum of attrs of that id, in the order the ids first come.</summary>
        static List<INFO_ATTR> Summed(IEnumerable<INFO_ATTR> attrs)
        {
            return attrs.Where(a => a.attrId != 0).GroupBy(a => a.attrId).Select(g => new INFO_ATTR { attrId = g.Key, attrVal = g.Sum(a => a.attrVal) }).ToList();
        }
    }

    public static class Equip
    {
        [Request]
        static void WearOne(Session session, C2W_WEAR_EQUIP request)
        {
            Wear(session, request.roleId, request.itemGuid);
            session.Role.PushAttributes();
        }

        [Request]
        static void WearBatch(Session session, C2W_WEAR_EQUIP_BATCH request)
        {
            foreach (int guid in request.arrItemGuid)
            {
                Wear(session, request.roleId, guid);
            }
            session.Role.PushAttributes();
        }

        static void Wear(Session session, int roleId, int guid)
        {
            INFO_EQUIP piece = session.Role.FindEquip(guid);
            if (piece == null || piece.roleId != 0 || roleId != session.Role.Id)
            {
                return;
            }
            INFO_EQUIP off = session.Role.Wear(piece, roleId);
            session.Send(new W2C_WEAR_EQUIP { roleId = roleId, itemGuidOn = guid, itemGuidOff = off == null ? 0 : off.itemGuid });
        }

        [Request]
        static void TakeOff(Session session, C2W_TAKEOFF_EQUIP request)
        {
            INFO_EQUIP piece = session.Role.FindEquip(request.itemGuid);
            if (piece != null && piece.roleId == request.roleId)
            {
                piece.roleId = 0;
                session.Send(new W2C_TAKEOFF_EQUIP { roleId = request.roleId, itemGuid = piece.itemGuid });
                PushWearer(session.Role, request.roleId);
            }
        }

        /// <summary>A mercenary's equipment (career = its slot): op 1 wears the piece, 2 takes it off; the changed pieces come back as a bag update, then its attributes.</summary>
        [Request]
        static void MercenarySlot(Session session, C2W_MERCENARY_SLOT_EQUIP request)
        {
            INFO_EQUIP piece = session.Role.FindEquip(request.equipUid);
            if (piece == null || request.career < 1 || request.career > 3)
            {
                return;
            }
            List<INFO_EQUIP> changed = new List<INFO_EQUIP> { piece };
            if (request.op == (byte)OperateType.EQUIP && piece.roleId == 0)
            {
                changed.Add(session.Role.Wear(piece, request.career));
            }
            else if (request.op == 2 && piece.roleId == request.career)
            {
                piece.roleId = 0;
            }
            session.Send(new W2C_EQUIP_BAG_UPDATE { op = 2, upArray = changed.Where(e => e != null).ToList() });
            Mercenaries.PushAttrs(session.Role, request.career);
        }

        /// <summary>Pushes the new attributes of the wearer (roleId: the hero, a mercenary's career, or 0 for none) after its pieces change.</summary>
        static void PushWearer(Role role, int roleId)
        {
            if (roleId == role.Id)
            {
                role.PushAttributes();
            }
            else if (roleId != 0)
            {
                Mercenaries.PushAttrs(role, roleId);
            }
        }

        /// <summary>Raises a piece's strengthen level for crystals (item 10001) and gold, at the costs TransformWindow shows.</summary>
        [Request]
        static void Strengthen(Session session, C2W_STRENGTHEN_EQUIP request)
        {
            Role role = session.Role;
            INFO_EQUIP piece = role.FindEquip(request.itemGuid);
            if (piece == null || !R2ConfigBase<int, R2CfgStrengthen>.dataMap.ContainsKey(piece.strenLv + 1))
            {
                return;
            }
            int lv = R2ConfigBase<int, R2CfgItem>.dataMap[piece.itemId].lv;
            int crystals = (int)Mathf.Floor(Mathf.Pow(piece.strenLv + 1, 3.2f) + Mathf.Pow(lv / 5f, 1.6f));
            int gold = (int)Mathf.Floor(Mathf.Pow(piece.strenLv + 1, 2.5f) * lv * 60);
            if (role.Gold < gold || !role.Take(10001, crystals))
            {
                return;
            }
            role.AddGold(-gold, 2);
            piece.strenLv++;
            session.Send(new W2C_STRENGTHEN_EQUIP { itemGuid = piece.itemGuid, strenLv = piece.strenLv });
            PushWearer(role, piece.roleId);
        }

        /// <summary>
        /// Rerolls the chosen attributes (ids 1-4) round times for gold (level x 1000 a round) or
        /// diamonds (20 a round) and offers the best roll, to be saved or dropped.
        /// </summary>
        [Request]
        static void RefreshAttr(Session session, C2W_REFRESH_ATTR request)
        {
            Role role = session.Role;
            INFO_EQUIP piece = role.FindEquip(request.itemGuid);
            if (piece == null || request.round == 0)
            {
                return;
            }
            R2CfgItem cfg = R2ConfigBase<int, R2CfgItem>.dataMap[piece.itemId];
            bool gold = request.goldOrDiamond == (byte)DefType.DefType_gold;
            if (!role.Pay((byte)(gold ? DefType.DefType_gold : DefType.DefType_diamond), gold ? cfg.lv * 1000 * request.round : 20 * request.round))
            {
                return;
            }
            List<INFO_ATTR> best = null;
            for (int round = 0; round < request.round; round++)
            {
                List<INFO_ATTR> roll = piece.rdmAttrs.Select(a => new INFO_ATTR { attrId = a.attrId, attrVal = request.attrId.Contains(a.attrId) ? role.RollAttr(cfg) : a.attrVal }).ToList();
                if (best == null || roll.Sum(a => a.attrVal) > best.Sum(a => a.attrVal))
                {
                    best = roll;
                }
            }
            role.RerolledAttrs[piece.itemGuid] = best;
            session.Send(new W2C_REFRESH_ATTR
            {
                itemGuid = piece.itemGuid, beginRound = 0, endRound = request.round, totalRound = request.round,
                isBetter = (byte)(best.Sum(a => a.attrVal) > piece.rdmAttrs.Sum(a => a.attrVal) ? 1 : 0), rdmAttrs = best
            });
        }

        [Request]
        static void SaveRefreshAttr(Session session, C2W_SAVE_REFRESH_ATTR request)
        {
            Role role = session.Role;
            INFO_EQUIP piece = role.FindEquip(request.itemGuid);
            List<INFO_ATTR> rolled;
            if (piece == null || !role.RerolledAttrs.TryGetValue(piece.itemGuid, out rolled))
            {
                return;
            }
            role.RerolledAttrs.Remove(piece.itemGuid);
            if (request.save == 1)
            {
                piece.rdmAttrs = rolled;
            }
            session.Send(new W2C_SAVE_REFRESH_ATTR { equip = piece, isEnd = 1 });
            PushWearer(role, piece.roleId);
        }

        /// <summary>Opens the next of 4 sockets: the first for level x 1000 gold, the others for items 10013, 10014, 10015.</summary>
        [Request]
        static void OpenHole(Session session, C2W_EQUIP_OPEN_HOLE request)
        {
            Role role = session.Role;
            INFO_EQUIP piece = role.FindEquip(request.itemGuid);
            if (piece == null || piece.gem.Count >= 4)
            {
                return;
            }
            bool paid = piece.gem.Count == 0 ? role.Pay(1, R2ConfigBase<int, R2CfgItem>.dataMap[piece.itemId].lv * 1000) : role.Take(10012 + piece.gem.Count, 1);
            if (!paid)
            {
                return;
            }
            piece.gem.Add(0);
            session.Send(new W2C_EQUIP_OPEN_HOLE { equip = piece });
        }

        [Request]
        static void GemOn(Session session, C2W_GEM_ON request)
        {
            INFO_EQUIP piece = session.Role.FindEquip(request.itemGuid);
            int socket = piece == null ? -1 : piece.gem.IndexOf(0);
            if (socket >= 0 && session.Role.Take(request.itemId, 1))
            {
                piece.gem[socket] = request.itemId;
                session.Send(new W2C_GEM_ON { equip = piece });
                PushWearer(session.Role, piece.roleId);
            }
        }

        /// <summary>Takes a gem out to the bag; the gems after it move up a socket, so the filled sockets stay first.</summary>
        [Request]
        static void GemOff(Session session, C2W_GEM_OFF request)
        {
            INFO_EQUIP piece = session.Role.FindEquip(request.itemGuid);
            if (piece != null && request.itemId != 0 && piece.gem.Remove(request.itemId))
            {
                piece.gem.Add(0);
                session.Role.Give(request.itemId, 1, 2);
                session.Send(new W2C_GEM_OFF { equip = piece });
                PushWearer(session.Role, piece.roleId);
            }
        }

        /// <summary>Composes R2CfgGem fromNum gems and its gold into the next gem, always with success.</summary>
        [Request]
        static void GemCompose(Session session, C2W_GEM_COMPOSE request)
        {
            Role role = session.Role;
            R2CfgGem gem;
            bool made = R2ConfigBase<int, R2CfgGem>.dataMap.TryGetValue(request.itemId, out gem) && gem.targetID > 0 && role.Gold >= gem.gold
                && role.Take(gem.fromID, gem.fromNum);
            if (made)
            {
                role.AddGold(-gem.gold, 2);
                role.Give(gem.targetID, 1);
            }
            INFO_ITEM target = role.Items.FirstOrDefault(i => made && i.itemId == gem.targetID);
            session.Send(new W2C_GEM_COMPOSE { luck = 0, success = (byte)(made ? 1 : 0), targetitemGuid = target == null ? 0 : target.itemGuid });
        }

        /// <summary>Breaks one gem into R2CfgGem toNum of toID.</summary>
        [Request]
        static void GemDecompose(Session session, C2W_GEM_DECOMPOSE request)
        {
            R2CfgGem gem;
            if (R2ConfigBase<int, R2CfgGem>.dataMap.TryGetValue(request.itemId, out gem) && gem.toID > 0 && session.Role.Take(request.itemId, 1))
            {
                session.Role.Give(gem.toID, gem.toNum);
                session.Send(new W2C_GEM_DECOMPOSE { itemId = (short)gem.toID, num = (byte)gem.toNum });
            }
        }
    }
}
