using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using LanveTo;
using Xunit;

/// <summary>Jobs J30-J33: the world shop, buying gold, the arena's honor shop and VIP.</summary>
public class ShopTests
{
    const string Shop = GameRun.Windows + "WorldShopWindow/";
    const string Gold = GameRun.Windows + "BuyGoldWindow/";
    const string Honor = GameRun.Windows + "ShopWindow/";
    const string Vip = GameRun.Windows + "VIPWindow/";
    public const string Confirm = "ConfirmBox(Clone)/Type_OK_Cancel/Confirm";

    /// <summary>The text of the label at path on the screen.</summary>
    public static string Label(GameRun run, string path)
    {
        string line = run.Line(path + " label=\"");
        Assert.True(line != null, "no label at " + path + ":\n" + run.Screen);
        return line.Substring(path.Length + 8).TrimEnd().TrimEnd('"');
    }

    /// <summary>Logs account in (its role made first, changed by prepare, if given) and clicks a town button.</summary>
    public static GameRun Town(string account, string button, Action<Role> prepare = null)
    {
        GameRun run = new GameRun();
        if (prepare != null)
        {
            Role role = run.AddRole(account, account.ToUpper());
            run.InWorld(() => prepare(role));
        }
        run.LoginAs(account, account.ToUpper());
        run.Click(GameRun.Town + button);
        return run;
    }

    [Fact]
    public void J30_TheWorldShopListsRefreshesSellsTwoEntriesAndShowsOnesDetail()
    {
        using (GameRun run = Town("shopa", "Shop"))
        {
            run.WaitFor(Shop + "ScrollView/Grid/6/NameLab");
            Assert.False(run.Shows(Shop + "ScrollView/Grid/7"));
            Assert.Equal("Luck: 0%", Label(run, Shop + "LuckValue"));

            run.Click(Shop + "RefreshBtn");
            Assert.Equal("X20", Label(run, "ConfirmBox(Clone)/Icon/IconTips"));
            run.Click(Confirm);
            run.WaitFor(Shop + "LuckValue label=\"Luck: 10%\"");
            Assert.Equal("1980", Label(run, Shop + "GemValue"));

            List<INFO_SHOP_ITEM> stock = null;
            run.InWorld(() => stock = run.Role.ShopStock[(byte)ShopType.Common].ToList());
            foreach (int row in new[] { 1, 2 })
            {
                Assert.Equal("X" + stock[row - 1].money, Label(run, Shop + "ScrollView/Grid/" + row + "/CoinNumLab"));
                run.Click(Shop + "ScrollView/Grid/" + row + "/BuyBtn");
            }
            long gold = 100000 - stock.Take(2).Where(e => e.moneyType == 1).Sum(e => e.money);
            int diamonds = 1980 - stock.Take(2).Where(e => e.moneyType == 2).Sum(e => e.money);
            run.WaitFor(Shop + "CoinValue label=\"" + gold + "\"");
            run.WaitFor(Shop + "GemValue label=\"" + diamonds + "\"");
            Assert.All(stock.Take(2), e => Assert.Equal(0, e.buyTimes));

            string name = Label(run, Shop + "ScrollView/Grid/3/NameLab");
            run.Click(Shop + "ScrollView/Grid/3/ShopIconItem/IconBtn");
            run.WaitFor(GameRun.Windows + "ShopDetailWindow/NameLab label=\"" + name + "\"");
            Assert.Equal(stock[2].money.ToString(), Label(run, GameRun.Windows + "ShopDetailWindow/CoinNumLab"));
            Assert.NotEqual("", Label(run, GameRun.Windows + "ShopDetailWindow/Details"));
        }
    }

    [Fact]
    public void J30_ARowTheRoleCannotPayForIsRefusedWithATip()
    {
        using (GameRun run = Town("shopb", "Shop", role => role.Gold = 10))
        {
            run.WaitFor(Shop + "ScrollView/Grid/6/NameLab");
            string goldRow = run.Screen.Split('\n').First(l => l.EndsWith("CoinTypeIcon sprite=Gold_s")).Split(' ')[0];

            run.Click(goldRow.Replace("CoinTypeIcon", "BuyBtn"));

            run.WaitFor("Not enough gold");
            Assert.Equal(10, run.Role.Gold);
            Assert.All(run.Role.ShopStock[(byte)ShopType.Common], e => Assert.Equal(1, e.buyTimes));
        }
    }

    [Fact]
    public void J31_BuyingGoldCountsTheDaysTimesDownToNone()
    {
        using (GameRun run = Town("shopc", "Shop", role => { role.BuyGoldDay = DateTime.Today; role.BuyGold.buyTimes = 2; }))
        {
            run.WaitFor(Shop + "ScrollView/Grid/1/NameLab");
            run.Click(Shop + "BuyBtn");
            Assert.Equal("10000", Label(run, Gold + "GoldValue"));
            Assert.Equal("20", Label(run, Gold + "GemValue"));
            Assert.Equal("Purchases left today: 2", Label(run, Gold + "Tips"));

            foreach (int left in new[] { 1, 0 })
            {
                run.Click(Gold + "Buy");
                run.Click(Confirm);
                run.WaitFor(Gold + "Tips label=\"Purchases left today: " + left + "\"");
            }
            run.WaitFor(Shop + "CoinValue label=\"120000\"");
            Assert.Equal(1960, run.Role.Diamond);

            run.Click(Gold + "Buy");
            run.WaitFor("No purchases left today");
            Assert.False(run.Shows("ConfirmBox(Clone)/Type_OK_Cancel"));
            Assert.Equal(120000, run.Role.Gold);
        }
    }

    [Fact]
    public void J32_TheArenasHonorShopListsRefreshesAndSellsForHonor()
    {
        using (GameRun run = Town("shopd", "DieArena"))
        {
            run.WaitFor(GameRun.Windows + "ArenaWindow/TabWidget/ShopTab");
            run.Click(GameRun.Windows + "ArenaWindow/TabWidget/ShopTab");
            run.WaitFor(Honor + "Container/5/NameLab");
            Assert.Equal("Honor Shop", Label(run, Honor + "Title/Name"));
            Assert.Equal("1000", Label(run, Honor + "ConsumablesNum"));

            run.Click(Honor + "RefreshBtn/Refresh");
            Assert.Equal("X50", Label(run, "ConfirmBox(Clone)/Icon/IconTips"));
            run.Click(Confirm);
            run.WaitFor(Honor + "ConsumablesNum label=\"950\"");

            INFO_SHOP_ITEM entry = run.Role.ShopStock[(byte)ShopType.Honor][0];
            Assert.Equal(1, run.Role.ShopRefreshes[(byte)ShopType.Honor]);
            Assert.Equal("X" + entry.money, Label(run, Honor + "Container/0/CoinNumLab"));
            run.Click(Honor + "Container/0/BuyBtn");
            run.WaitFor(Honor + "ConsumablesNum label=\"" + (950 - entry.money) + "\"");
            Assert.Equal(0, entry.buyTimes);

            run.Click(Honor + "Close");
            Assert.False(run.Shows("ShopWindow"));
            Assert.True(run.Shows(GameRun.Windows + "ArenaWindow/TabWidget/PVPTab toggle=on"));
        }
    }

    [Fact]
    public void J33_TheVipWindowShowsThePrivilegesAndBuysExperienceWithDiamonds()
    {
        using (GameRun run = Town("shope", "PlayerInfo/VipBtn"))
        {
            run.WaitFor(Vip + "ScrollView/Grid/curtitle#2/Title");
            Assert.Equal("0/100", Label(run, Vip + "VIPProgressValue"));
            Assert.Equal("VIP 0 privileges", Label(run, Vip + "ScrollView/Grid/curtitle/Title"));
            Assert.Equal("VIP 1 privileges", Label(run, Vip + "ScrollView/Grid/curtitle#2/Title"));
            Assert.Equal("Gold drops +5%", Label(run, Vip + "ScrollView/Grid/0"));

            run.Click(Vip + "BuyVipBtn");
            Assert.Equal("500", Label(run, Vip + "BuyVIPItems/VIPItem1/Name"));
            Assert.Equal("450", Label(run, Vip + "BuyVIPItems/VIPItem1/GemValue"));
            run.Click(Vip + "BuyVIPItems/VIPItem0/BuyBtn1");

            run.WaitFor(Vip + "VIPProgressValue label=\"100/100\"");
            Assert.Equal(1900, run.Role.Diamond);
            Assert.Equal(100, run.Role.VipExp);
            Assert.Equal(1, run.Role.VipLv);

            run.Click(Vip + "Close");
            Assert.True(run.Shows(Vip + "BuyVipBtn"));
            Assert.False(run.Shows(Vip + "BuyVIPItems"));
        }
    }
}
