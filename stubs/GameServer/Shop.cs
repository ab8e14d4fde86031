// Stand-in for the game server: the world shop and the arena (honor) shop (jobs J30-J32). Each
// role's stock is drawn from R2CfgItem rows: consumables and the role's career's equipment, six
// entries a shop, each to be bought once; a paid refresh draws them again. A bought entry goes into
// the bag. Entry 0 of the world shop is the buy-gold slot: 10000 gold for 20 diamonds, 5 times a day.
using System;
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>The stock by ShopType (1 honor shop, 2 world shop).</summary>
        public readonly Dictionary<byte, List<INFO_SHOP_ITEM>> ShopStock = new Dictionary<byte, List<INFO_SHOP_ITEM>>();
        public readonly Dictionary<byte, byte> ShopRefreshes = new Dictionary<byte, byte> { { 1, 0 }, { 2, 0 } };
        public INFO_SHOP_ITEM BuyGold = new INFO_SHOP_ITEM { itemId = 1, num = 10000, money = 20, moneyType = 2, off = 100 };
        public DateTime BuyGoldDay;

        public void AddHonor(int val)
        {
            Honor += val;
            Push(new W2C_HONOR_UPDATE { balance = Honor, val = val });
        }

        /// <summary>Spends money of a ShopLogic.MoneyType (1 gold, 2 diamonds, 3 honor); false, and the
        /// client's not-enough tip, if the role has too little.</summary>
        public bool Pay(byte moneyType, int money)
        {
            long has = moneyType == 1 ? Gold : moneyType == 2 ? Diamond : Honor;
            if (has < money)
            {
                Push(new W2C_SERVER_ERROR { errcode = moneyType == 1 ? 1003 : moneyType == 2 ? 1004 : 1010, etype = 1 });
                return false;
            }
            switch (moneyType)
            {
                case 1: AddGold(-money, 2); break;
                case 2: AddDiamond(-money); break;
                default: AddHonor(-money); break;
            }
            return true;
        }
    }

    public static class Shop
    {
        const byte Honor = (byte)ShopType.Honor;
        const byte World = (byte)ShopType.Common;

        /// <summary>A refresh costs 50 honor in the honor shop, 20 diamonds in the world shop.</summary>
        static readonly byte[] s_refreshMoneyType = { 3, 2 };
        static readonly int[] s_refreshMoney = { 50, 20 };

        [Seed]
        static void Seed(World world, Role role)
        {
            Draw(role, Honor);
            Draw(role, World);
        }

        /// <summary>Six entries: the world shop sells consumables and green to blue pieces for gold
        /// (diamonds from quality 4 on), the honor shop gems and blue to orange pieces for honor.</summary>
        static void Draw(Role role, byte shop)
        {
            List<R2CfgItem> pool = R2ConfigBase<int, R2CfgItem>.dataMap.Values.Where(i => shop == World
                ? i.typeID == 2 && i.subType != 7 || i.typeID == 1 && i.jobType == role.Career && i.quality >= 2 && i.quality <= 3
                : i.typeID == 2 && i.subType == 3 || i.typeID == 1 && i.jobType == role.Career && i.quality >= 3).ToList();
            List<INFO_SHOP_ITEM> stock = new List<INFO_SHOP_ITEM>();
            foreach (R2CfgItem item in pool.OrderBy(i => role.Rng.Next()).Take(6))
            {
                short num = (short)(item.typeID == 1 ? 1 : role.Rng.Next(1, 6));
                short off = (short)(role.Rng.Next(5) == 0 ? 80 : 100);
                byte moneyType = (byte)(shop == Honor ? 3 : item.quality >= 4 ? 2 : 1);
                int money = shop == Honor ? 100 * item.quality : moneyType == 2 ? 10 * item.quality * num : Math.Max(100, item.price * 10) * num;
                stock.Add(new INFO_SHOP_ITEM { itemId = (short)item.itemID, num = num, off = off, money = money * off / 100, moneyType = moneyType, buyTimes = 1 });
            }
            role.ShopStock[shop] = stock;
        }

        /// <summary>The entries as the client counts them: the world shop's start with the buy-gold slot,
        /// its times renewed each day.</summary>
        static List<INFO_SHOP_ITEM> Items(Role role, byte shop)
        {
            if (role.BuyGoldDay != DateTime.Today)
            {
                role.BuyGoldDay = DateTime.Today;
                role.BuyGold.buyTimes = 5;
            }
            return shop == World ? new[] { role.BuyGold }.Concat(role.ShopStock[World]).ToList() : role.ShopStock[shop];
        }

        static void Send(Session session, byte shop)
        {
            Role role = session.Role;
            session.Send(new W2C_SHOP_REFRESH
            {
                ShopType = shop, items = Items(role, shop), refreshTimes = role.ShopRefreshes[shop], moneyType = s_refreshMoneyType[shop - 1],
                money = s_refreshMoney[shop - 1], luck = (short)Math.Min(100, 10 * role.ShopRefreshes[shop]),
            });
        }

        [Request]
        static void Get(Session session, C2W_SHOP_GET request)
        {
            if (session.Role.ShopStock.ContainsKey(request.ShopType))
            {
                Send(session, request.ShopType);
            }
        }

        [Request]
        static void Refresh(Session session, C2W_SHOP_REFRESH request)
        {
            Role role = session.Role;
            byte shop = request.ShopType;
            if (!role.ShopStock.ContainsKey(shop) || !role.Pay(s_refreshMoneyType[shop - 1], s_refreshMoney[shop - 1]))
            {
                return;
            }
            role.ShopRefreshes[shop]++;
            Draw(role, shop);
            Send(session, shop);
        }

        /// <summary>Buys entry index (1-based, as the client counts, the buy-gold slot included) once
        /// if the role can pay for it.</summary>
        [Request]
        static void Buy(Session session, C2W_SHOP_BUY request)
        {
            Role role = session.Role;
            byte shop = request.ShopType;
            if (!role.ShopStock.ContainsKey(shop))
            {
                return;
            }
            List<INFO_SHOP_ITEM> items = Items(role, shop);
            INFO_SHOP_ITEM entry = request.index >= 1 && request.index <= items.Count ? items[request.index - 1] : null;
            if (entry == null || entry.buyTimes <= 0 || !role.Pay(entry.moneyType, entry.money))
            {
                return;
            }
            entry.buyTimes--;
            role.Give(entry.itemId, entry.num);
            Send(session, shop);
        }
    }
}
