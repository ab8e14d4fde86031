// Stand-in for the game server: the role's bags (jobs J18, J19, J21, J22). The equipment bag holds
// every piece the role owns, worn or not (INFO_EQUIP.roleId: 0 in the bag, the role's id on the
// hero, a mercenary's career 1-3 on that mercenary); the item bag one stack per consumable. Other
// areas add to the bags with Role.Give and take from them with Role.Take.
using System;
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>Equipment bag places; a diamond expansion adds 10, up to 200.</summary>
        public short BagCapacity = 30;
        public readonly List<INFO_EQUIP> Equips = new List<INFO_EQUIP>();
        public readonly List<INFO_ITEM> Items = new List<INFO_ITEM>();
        public readonly Random Rng = new Random(1);
        int m_nextGuid = 1;

        /// <summary>The worn pieces by wearer (INFO_EQUIP.roleId: the hero's role id, a mercenary's career).</summary>
        public Dictionary<int, List<INFO_EQUIP>> Worn
        {
            get { return Equips.Where(e => e.roleId != 0).GroupBy(e => e.roleId).ToDictionary(g => g.Key, g => g.ToList()); }
        }

        public INFO_EQUIP FindEquip(int guid)
        {
            return Equips.FirstOrDefault(e => e.itemGuid == guid);
        }

        public int ItemCount(int itemId)
        {
            INFO_ITEM item = Items.FirstOrDefault(i => i.itemId == itemId);
            return item == null ? 0 : item.stack;
        }

        /// <summary>
        /// Gives count of an item and pushes what the client reads: gold, diamonds, honor, melt
        /// points, prestige or experience; pieces of equipment; or a consumable stack. op is the
        /// cause the client gets (2 and 3 show no tip).
        /// </summary>
        public void Give(int itemId, int count, short op = 1)
        {
            switch (itemId)
            {
                case 1: AddGold(count, op); return;
                case 2: AddDiamond(count); return;
                case 3: AddHonor(count); return;
                case 4: AddMelt(count); return;
                case 5:
                    Prestige += count;
                    Push(new W2C_PRESTIGE_UPDATE { balance = Prestige, val = count });
                    return;
                case 7: AddExp(count, op); return;
            }
            if (R2ConfigBase<int, R2CfgItem>.dataMap[itemId].typeID == 1)
            {
                List<INFO_EQUIP> pieces = new List<INFO_EQUIP>();
                for (int i = 0; i < count; i++)
                {
                    pieces.Add(NewEquip(itemId));
                }
                Equips.AddRange(pieces);
                Push(new W2C_EQUIP_BAG_UPDATE { op = op, upArray = pieces });
                Notice.Obtained(this, itemId);
                return;
            }
            INFO_ITEM item = Items.FirstOrDefault(i => i.itemId == itemId);
            if (item == null)
            {
                item = new INFO_ITEM { itemGuid = m_nextGuid++, itemId = (short)itemId };
                Items.Add(item);
            }
            item.stack += count;
            Push(new W2C_ITEM_BAG_UPDATE { op = op, upArray = new List<INFO_ITEM> { item } });
        }

        /// <summary>Takes count of a consumable; false, and nothing taken, if the role has fewer.</summary>
        public bool Take(int itemId, int count)
        {
            INFO_ITEM item = Items.FirstOrDefault(i => i.itemId == itemId);
            if (item == null || item.stack < count)
            {
                return false;
            }
            item.stack -= count;
            if (item.stack > 0)
            {
                Push(new W2C_ITEM_BAG_UPDATE { op = 2, upArray = new List<INFO_ITEM> { item } });
            }
            else
            {
                Items.Remove(item);
                Push(new W2C_ITEM_BAG_DELETE { delArray = new List<int> { item.itemGuid } });
            }
            return true;
        }

        public void AddMelt(int val)
        {
            Melt += val;
            Push(new W2C_MELT_UPDATE { balance = Melt, val = val });
        }

        /// <summary>A new piece, not yet in the bag: no sockets, and quality - 1 primary stats rolled in its rdmAttr range.</summary>
        public INFO_EQUIP NewEquip(int itemId)
        {
            INFO_EQUIP piece = new INFO_EQUIP { itemGuid = m_nextGuid++, itemId = (short)itemId };
            R2CfgItem cfg = R2ConfigBase<int, R2CfgItem>.dataMap[itemId];
            for (byte attr = 1; attr < cfg.quality && attr <= 4; attr++)
            {
                piece.rdmAttrs.Add(new INFO_ATTR { attrId = attr, attrVal = RollAttr(cfg) });
            }
            return piece;
        }

        public int RollAttr(R2CfgItem cfg)
        {
            return Rng.Next(cfg.rdmAttr[0], cfg.rdmAttr[1] + 1);
        }
    }

    public static class Bag
    {
        /// <summary>Usable items (R2CfgItem subType 4) and what one gives: the item (1 gold, 7 exp) and its count.</summary>
        static readonly Dictionary<int, int[]> s_usable = new Dictionary<int, int[]> { { 10003, new[] { 1, 1000 } }, { 10004, new[] { 7, 500 } } };

        [Seed]
        static void SeedBags(World world, Role role)
        {
            role.Melt = 3000;
            int c = role.Career * 1000;
            // Worn by the hero: the white main hand and chest; in the bag the rest of the white set,
            // green to orange pieces of the hero's career, and a main hand and chest for each career's mercenary.
            int[] equips = { 101, 102, 103, 104, 105, 106, 107, 201, 202, 203, 204, 301, 302, 303, 401, 403, 501 };
            foreach (int id in equips)
            {
                role.Equips.Add(role.NewEquip(20000 + c + id));
            }
            role.Equips[0].roleId = role.Id;
            role.Equips[2].roleId = role.Id;
            for (int career = 1; career <= 3; career++)
            {
                role.Equips.Add(role.NewEquip(20000 + career * 1000 + 201));
                role.Equips.Add(role.NewEquip(20000 + career * 1000 + 103));
            }
            int[,] items =
            {
                { 10001, 60 }, { 10002, 2 }, { 10003, 5 }, { 10004, 5 }, { 10005, 12 }, { 10006, 7 }, { 10013, 2 }, { 10014, 1 },
                { 10015, 1 }, { 10041, 7 }, { 10042, 2 }, { 10044, 4 }, { 10046, 1 }, { 10032, 5 }, { 10085, 60 },
            };
            for (int i = 0; i < items.GetLength(0); i++)
            {
                role.Give(items[i, 0], items[i, 1]);
            }
        }

        [Request]
        static void EquipBag(Session session, C2W_EQUIP_BAG request)
        {
            session.Send(new W2C_EQUIP_BAG { capcity = session.Role.BagCapacity, equips = session.Role.Equips });
        }

        [Request]
        static void ItemBag(Session session, C2W_ITEM_BAG request)
        {
            session.Send(new W2C_ITEM_BAG { items = session.Role.Items });
        }

        [Request]
        static void Expand(Session session, C2W_BAG_EXPAND request)
        {
            Role role = session.Role;
            if (role.BagCapacity >= 200 || !role.Pay(2, GameData.bagExpDiamond))
            {
                return;
            }
            role.BagCapacity += 10;
            session.Send(new W2C_BAG_EXPAND { capcity = role.BagCapacity });
        }

        /// <summary>The pieces of guids that may be sold or smelted: in the bag, unlocked and without gems.</summary>
        static List<INFO_EQUIP> Loose(Role role, List<int> guids)
        {
            return guids.Select(role.FindEquip).Where(e => e != null && e.roleId == 0 && e.locked == 0 && e.gem.All(g => g == 0)).ToList();
        }

        /// <summary>Sells the loose pieces for their price.</summary>
        [Request]
        static void Sell(Session session, C2W_EQUIP_SELL request)
        {
            Role role = session.Role;
            List<INFO_EQUIP> sold = Loose(role, request.upArray);
            foreach (INFO_EQUIP piece in sold)
            {
                role.Gold += R2ConfigBase<int, R2CfgItem>.dataMap[piece.itemId].price;
                role.Equips.Remove(piece);
            }
            session.Send(new W2C_EQUIP_SELL { delArray = sold.Select(e => e.itemGuid).ToList(), gold = role.Gold, melt = role.Melt });
        }

        [Request]
        static void Lock(Session session, C2W_EQUIP_LOCK request)
        {
            INFO_EQUIP piece = session.Role.FindEquip(request.itemGuid);
            if (piece != null)
            {
                piece.locked = (byte)(1 - piece.locked);
                session.Send(new W2C_EQUIP_LOCK { itemGuid = piece.itemGuid, locked = piece.locked });
            }
        }

        /// <summary>Opens a gift pack: its R2CfgGift contents go to the bag.</summary>
        [Request]
        static void UseGift(Session session, C2W_USE_GIFT request)
        {
            Role role = session.Role;
            R2CfgGift gift;
            if (!R2ConfigBase<int, R2CfgGift>.dataMap.TryGetValue(request.itemId, out gift) || !role.Take(request.itemId, 1))
            {
                session.Send(new W2C_USE_GIFT { result = 0 });
                return;
            }
            List<INFO_ITEM> given = new List<INFO_ITEM>();
            for (int i = 0; i < gift.giftID.Count; i++)
            {
                role.Give(gift.giftID[i], gift.num[i]);
                given.Add(new INFO_ITEM { itemId = (short)gift.giftID[i], stack = gift.num[i] });
            }
            session.Send(new W2C_USE_GIFT { result = 1, items = given });
        }

        [Request]
        static void UseItem(Session session, C2W_USE_ITEM request)
        {
            int[] gives;
            bool used = s_usable.TryGetValue(request.itemId, out gives) && session.Role.Take(request.itemId, 1);
            if (used)
            {
                session.Role.Give(gives[0], gives[1]);
            }
            session.Send(new W2C_USE_ITEM { result = (byte)(used ? 1 : 0) });
        }

        /// <summary>Composes fragments: R2CfgCompose fromNum of them make one target.</summary>
        [Request]
        static void Compose(Session session, C2W_COMPOSE request)
        {
            Role role = session.Role;
            R2CfgCompose compose;
            bool made = R2ConfigBase<int, R2CfgCompose>.dataMap.TryGetValue(request.itemId, out compose) && role.Take(request.itemId, compose.fromNum);
            if (made)
            {
                role.Give(compose.targetID, 1);
            }
            session.Send(new W2C_COMPOSE { result = (byte)(made ? 1 : 0) });
        }

        /// <summary>Smelts the loose pieces into melt points: half their price each.</summary>
        [Request]
        static void Melt(Session session, C2W_MELT_EQUIP request)
        {
            Role role = session.Role;
            List<INFO_EQUIP> melted = Loose(role, request.upArray);
            foreach (INFO_EQUIP piece in melted)
            {
                role.Melt += R2ConfigBase<int, R2CfgItem>.dataMap[piece.itemId].price / 2;
                role.Equips.Remove(piece);
            }
            session.Send(new W2C_MELT_RESULT { delArray = melted.Select(e => e.itemGuid).ToList(), meltVal = role.Melt });
        }
    }
}
