using System;
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using Xunit;

/// <summary>Jobs J30-J33: the world shop, buying gold, the arena's honor shop and VIP.</summary>
public class ShopTests
{
    /// <summary>
    /// Window roots as the screen prints them, so each row path is the root plus a child path.
    /// </summary>
    const string Shop = GameRun.Windows + "WorldShopWindow/";
    const string Gold = GameRun.Windows + "BuyGoldWindow/";
    const string Honor = GameRun.Windows + "ShopWindow/";
    const string Vip = GameRun.Windows + "VIPWindow/";

    [Fact]
    public void J30_TheWorldShopListsRefreshesSellsTwoEntriesAndShowsOnesDetail()
    {
        // Open logs in as a new role and clicks the town's Shop button, which opens the world
        // shop.
        using (GameRun run = GameRun.Open("shopa", GameRun.Town + "Shop"))
        {
            // Six rows are listed, so row 6 exists and row 7 must not.
            run.WaitFor(Shop + "ScrollView/Grid/6/NameLab");
            Assert.False(run.Shows(Shop + "ScrollView/Grid/7"));
            Assert.Equal("Luck: 0%", run.Label(Shop + "LuckValue"));

            // A refresh asks for confirmation and shows its price, 20, in the confirm box; after
            // confirming, luck rises to 10% and the gem count reads 1980.
            run.Click(Shop + "RefreshBtn");
            Assert.Equal("X20", run.Label("ConfirmBox(Clone)/Icon/IconTips"));
            run.Click(GameRun.Confirm);
            run.WaitFor(Shop + "LuckValue label=\"Luck: 10%\"");
            Assert.Equal("1980", run.Label(Shop + "GemValue"));

            List<INFO_SHOP_ITEM> stock = null;
            // The stock is read after the refresh, so it matches the rows now shown.
            run.InWorld(() => stock = run.Role.ShopStock[(byte)ShopType.Common].ToList());
            foreach (int row in new[] { 1, 2 })
            {
                // World-shop rows are numbered from 1 on screen, while the stock list starts at 0,
                // so row r is stock[r - 1].
                Assert.Equal("X" + stock[row - 1].money, run.Label(Shop + "ScrollView/Grid/" + row + "/CoinNumLab"));
                run.Click(Shop + "ScrollView/Grid/" + row + "/BuyBtn");
            }
            // Each entry costs either gold (moneyType 1) or diamonds (moneyType 2). The expected
            // balances start from 100000 gold and from the 1980 gems left after the refresh.
            long gold = 100000 - stock.Take(2).Where(e => e.moneyType == 1).Sum(e => e.money);
            int diamonds = 1980 - stock.Take(2).Where(e => e.moneyType == 2).Sum(e => e.money);
            run.WaitFor(Shop + "CoinValue label=\"" + gold + "\"");
            run.WaitFor(Shop + "GemValue label=\"" + diamonds + "\"");
            // A bought entry reads buyTimes 0, meaning no buys are left for it.
            Assert.All(stock.Take(2), e => Assert.Equal(0, e.buyTimes));

            string name = run.Label(Shop + "ScrollView/Grid/3/NameLab");
            // Clicking a row's icon, not its buy button, opens the detail window for that row.
            run.Click(Shop + "ScrollView/Grid/3/ShopIconItem/IconBtn");
            run.WaitFor(GameRun.Windows + "ShopDetailWindow/NameLab label=\"" + name + "\"");
            Assert.Equal(stock[2].money.ToString(), run.Label(GameRun.Windows + "ShopDetailWindow/CoinNumLab"));
            Assert.NotEqual("", run.Label(GameRun.Windows + "ShopDetailWindow/Details"));
        }
    }

    [Fact]
    public void J30_ARowTheRoleCannotPayForIsRefusedWithATip()
    {
        // Prepare leaves the role only 10 gold, too little for any gold-priced row.
        using (GameRun run = GameRun.Open("shopb", GameRun.Town + "Shop", role => role.Gold = 10))
        {
            run.WaitFor(Shop + "ScrollView/Grid/6/NameLab");
            // Finds the first row priced in gold by its coin sprite, then swaps the icon's name
            // for BuyBtn to reach that row's buy button.
            string goldRow = run.Screen.Split('\n').First(l => l.EndsWith("CoinTypeIcon sprite=Gold_s")).Split(' ')[0];

            run.Click(goldRow.Replace("CoinTypeIcon", "BuyBtn"));

            run.WaitFor("Not enough gold");
            Assert.Equal(10, run.Role.Gold);
            // The refused buy leaves every entry at buyTimes 1, so nothing was sold.
            Assert.All(run.Role.ShopStock[(byte)ShopType.Common], e => Assert.Equal(1, e.buyTimes));
        }
    }

    [Fact]
    public void J31_BuyingGoldCountsTheDaysTimesDownToNone()
    {
        // Prepare marks two purchases as already made today, so the day's count is not reset at
        // login.
        using (GameRun run = GameRun.Open("shopc", GameRun.Town + "Shop", role => { role.BuyGoldDay = DateTime.Today; role.BuyGold.buyTimes = 2; }))
        {
            run.WaitFor(Shop + "ScrollView/Grid/1/NameLab");
            run.Click(Shop + "BuyBtn");
            Assert.Equal("10000", run.Label(Gold + "GoldValue"));
            Assert.Equal("20", run.Label(Gold + "GemValue"));
            Assert.Equal("Purchases left today: 2", run.Label(Gold + "Tips"));

            // Each confirmed buy lowers the count by one, from 1 down to 0.
            foreach (int left in new[] { 1, 0 })
            {
                run.Click(Gold + "Buy");
                run.Click(GameRun.Confirm);
                run.WaitFor(Gold + "Tips label=\"Purchases left today: " + left + "\"");
            }
            // Two buys of 10000 gold each take the role from 100000 to 120000 gold.
            run.WaitFor(Shop + "CoinValue label=\"120000\"");
            Assert.Equal(1960, run.Role.Diamond);

            // With no purchases left, the buy is refused by a tip before any confirm box opens.
            run.Click(Gold + "Buy");
            run.WaitFor("No purchases left today");
            Assert.False(run.Shows("ConfirmBox(Clone)/Type_OK_Cancel"));
            Assert.Equal(120000, run.Role.Gold);
        }
    }

    [Fact]
    public void J32_TheArenasHonorShopListsRefreshesAndSellsForHonor()
    {
        using (GameRun run = GameRun.Open("shopd", GameRun.Town + "DieArena"))
        {
            run.WaitFor(GameRun.Windows + "ArenaWindow/TabWidget/ShopTab");
            run.Click(GameRun.Windows + "ArenaWindow/TabWidget/ShopTab");
            // Honor rows are numbered from 0, so Container/5 is the sixth.
            run.WaitFor(Honor + "Container/5/NameLab");
            Assert.Equal("Honor Shop", run.Label(Honor + "Title/Name"));
            Assert.Equal("1000", run.Label(Honor + "ConsumablesNum"));

            // The refresh costs 50 honor, which leaves 950.
            run.Click(Honor + "RefreshBtn/Refresh");
            Assert.Equal("X50", run.Label("ConfirmBox(Clone)/Icon/IconTips"));
            run.Click(GameRun.Confirm);
            run.WaitFor(Honor + "ConsumablesNum label=\"950\"");

            // Stock index 0 matches Container/0.
            INFO_SHOP_ITEM entry = run.Role.ShopStock[(byte)ShopType.Honor][0];
            Assert.Equal(1, run.Role.ShopRefreshes[(byte)ShopType.Honor]);
            Assert.Equal("X" + entry.money, run.Label(Honor + "Container/0/CoinNumLab"));
            run.Click(Honor + "Container/0/BuyBtn");
            run.WaitFor(Honor + "ConsumablesNum label=\"" + (950 - entry.money) + "\"");
            Assert.Equal(0, entry.buyTimes);

            // Closing the honor shop returns the arena to its PVP tab.
            run.Click(Honor + "Close");
            Assert.False(run.Shows("ShopWindow"));
            Assert.True(run.Shows(GameRun.Windows + "ArenaWindow/TabWidget/PVPTab toggle=on"));
        }
    }

    [Fact]
    public void J32_AnHonorRowsDetailBuysFromTheHonorShop()
    {
        using (GameRun run = GameRun.Open("shope", GameRun.Town + "DieArena"))
        {
            run.WaitFor(GameRun.Windows + "ArenaWindow/TabWidget/ShopTab");
            run.Click(GameRun.Windows + "ArenaWindow/TabWidget/ShopTab");
            run.WaitFor(Honor + "Container/5/NameLab");
            // Closing and reopening checks that the shop lists again. Nothing is refreshed here,
            // so the price comes from the full 1000 honor.
            run.Click(Honor + "Close");
            run.Click(GameRun.Windows + "ArenaWindow/TabWidget/ShopTab");
            run.WaitFor(Honor + "Container/5/NameLab");

            INFO_SHOP_ITEM entry = run.Role.ShopStock[(byte)ShopType.Honor][1];
            run.Click(Honor + "Container/1/ShopIconItem/IconBtn");
            run.Click(GameRun.Windows + "ShopDetailWindow/BuyBtn");
            run.WaitFor(Honor + "ConsumablesNum label=\"" + (1000 - entry.money) + "\"");
            Assert.Equal(0, entry.buyTimes);
        }
    }

    [Fact]
    public void J33_TheVipWindowShowsThePrivilegesAndBuysExperienceWithDiamonds()
    {
        // Clicking the VIP button on the player info opens the VIP window at VIP 0 with 0 of 100
        // exp.
        using (GameRun run = GameRun.Open("shope", GameRun.Town + "PlayerInfo/VipBtn"))
        {
            run.WaitFor(Vip + "ScrollView/Grid/curtitle#2/Title");
            Assert.Equal("0/100", run.Label(Vip + "VIPProgressValue"));
            Assert.Equal("VIP 0 privileges", run.Label(Vip + "ScrollView/Grid/curtitle/Title"));
            Assert.Equal("VIP 1 privileges", run.Label(Vip + "ScrollView/Grid/curtitle#2/Title"));
            Assert.Equal("Gold drops +5%", run.Label(Vip + "ScrollView/Grid/0"));

            run.Click(Vip + "BuyVipBtn");
            Assert.Equal("500", run.Label(Vip + "BuyVIPItems/VIPItem1/Name"));
            Assert.Equal("450", run.Label(Vip + "BuyVIPItems/VIPItem1/GemValue"));
            // Buying item 0 grants the 100 exp needed to reach VIP 1. Diamonds land at 1900.
            run.Click(Vip + "BuyVIPItems/VIPItem0/BuyBtn1");

            run.WaitFor(Vip + "VIPProgressValue label=\"100/100\"");
            Assert.Equal(1900, run.Role.Diamond);
            Assert.Equal(100, run.Role.VipExp);
            Assert.Equal(1, run.Role.VipLv);

            // Close hides the purchase list but leaves the VIP window and its buy button open.
            run.Click(Vip + "Close");
            Assert.True(run.Shows(Vip + "BuyVipBtn"));
            Assert.False(run.Shows(Vip + "BuyVIPItems"));
        }
    }
}
