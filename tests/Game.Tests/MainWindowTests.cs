/*
 * End-to-end tests of the main window: its buttons, red dots, closed gates and tips, the
 * server-notice ticker, the role card with its signature, and the attribute sheets of the hero and
 * a mercenary. Opens clicks a button and waits until the named window exists. Opened counts the
 * openWindow: markers in the run's log, so two counts taken around some clicks show whether any of
 * those clicks opened a window. Values expected on screen are taken from the server-side role,
 * such as its battle score and attributes, rather than fixed numbers.
 */
using GameServer;
using Xunit;

/// <summary>Jobs J6-J9: main window navigation and red dots, server notices, role info, attribute detail.</summary>
public class MainWindowTests
{
    const string Main = GameRun.Windows + "MainWindow/";
    const string Ticker = Main + "m_OnoticeLabel";
    const string Card = GameRun.Windows + "RoleInfoWindow/";
    const string Detail = GameRun.Windows + "AttrDetailWindow/";

    static void Opens(GameRun run, string button, string window)
    {
        run.Click(button);
        run.WaitFor(GameRun.Windows + window);
    }

    static int Opened(GameRun run)
    {
        // Splitting on the marker gives one more piece than there are markers, so a log with two
        // openings splits into three. Only differences between two counts are compared, so the
        // extra one cancels.
        return run.LogText().Split("openWindow:").Length;
    }

    [Fact]
    public void J6_EveryButtonOpensItsWindowAndTheClosedSmeltGateShowsItsTip()
    {
        using (GameRun run = new GameRun())
        {
            run.LoginAs("ida", "Ida");
            // A fresh role logs in with red dots on the pack, mail, task and friend buttons.
            Assert.True(run.Shows(GameRun.Bar + "PackBtn/tipsEff"));
            Assert.True(run.Shows(GameRun.Town + "Bulletln/tipsEff"));
            Assert.True(run.Shows(GameRun.Town + "Aufgabe/tipsEff"));
            Assert.True(run.Shows(GameRun.Town + "Mehr/tipsEff"));

            // Below map 2 the smelt button only shows a tip, and no SmeltWindow opening is logged;
            // the guild button likewise only shows its own tip.
            run.Click(GameRun.Town + "DieHolle");
            Assert.Contains("Smelting unlocks when you reach map 2.", run.Line(GameRun.Tip));
            Assert.DoesNotContain("openWindow:SmeltWindow", run.LogText());
            run.Click(GameRun.Town + "Association");
            Assert.Contains("Guilds are coming soon", run.Line(GameRun.Tip));
            // The gold, diamond and time-sales clicks must open no window, so the opening count is
            // the same before and after them.
            int opened = Opened(run);
            run.Click(GameRun.Town + "PlayerInfo/GoldBg");
            run.Click(GameRun.Town + "PlayerInfo/DiamondBg");
            run.Click(GameRun.Town + "TimeSalesButton");
            Assert.Equal(opened, Opened(run));

            Opens(run, GameRun.Town + "PlayerInfo/Di3", "RoleInfoWindow");
            Opens(run, GameRun.Town + "Schmied", "CommonPopWindow");
            Opens(run, GameRun.Town + "Aufgabe", "TaskWindow");
            Opens(run, GameRun.Town + "Mehr", "FriendWindow");
            Opens(run, GameRun.Town + "Activity", "ActivityWindow");
            // Each town button is followed by the bar's town button, so the next click in the loop
            // finds the town again.
            foreach (string[] town in new[] { new[] { "PlayerInfo/VipBtn", "VIPWindow" }, new[] { "Shop", "WorldShopWindow" },
                new[] { "DieArena", "ArenaWindow" }, new[] { "Rank", "RankingWindow" }, new[] { "Bulletln", "MailWindow" } })
            {
                Opens(run, GameRun.Town + town[0], town[1]);
                Opens(run, GameRun.Bar + "MainTownBtn", "MainTownWindow");
            }
            // The town was closed and made again: its red dots keep their state.
            Assert.True(run.Shows(GameRun.Town + "Aufgabe/tipsEff"));

            // The bar buttons open their windows in turn, and afterwards the town is no longer
            // shown.
            Opens(run, GameRun.Bar + "BattleBtn", "BattleWindow");
            Opens(run, GameRun.Bar + "EquipBtn", "EquipWindow");
            Opens(run, GameRun.Bar + "PackBtn", "PackWindow");
            Opens(run, GameRun.Bar + "SkillBtn", "SkillWindow");
            Opens(run, GameRun.Bar + "MercBtn", "MercWindow");
            Assert.False(run.Shows(GameRun.Town));
        }
    }

    [Fact]
    public void J6_TheSmeltGateOpensOnceTheRoleReachesMap2()
    {
        using (GameRun run = new GameRun())
        {
            Role role = run.AddRole("jon", "Jon");
            // Raising the role's highest map to 2 before login opens the gate: the click opens
            // SmeltWindow and no smelt tip is logged.
            run.InWorld(() => role.MaxMapId = 2);
            run.LoginAs("jon", "Jon");
            run.Click(GameRun.Town + "DieHolle");
            run.WaitFor(GameRun.Windows + "SmeltWindow");
            Assert.DoesNotContain("Tips: Smelting unlocks", run.LogText());
        }
    }

    [Fact]
    public void J7_AnOrangePieceObtainedScrollsOnTheTicker()
    {
        using (GameRun run = new GameRun())
        {
            run.LoginAs("kim", "Kim");
            Assert.False(run.Shows(Ticker));
            // Item 21201 does not reach the ticker even after half a second's wait. Item 21501
            // does, with the role name and item name inside colour tags, and the ticker background
            // shows.
            run.InWorld(() => run.Role.Give(21201, 1));
            run.Send("wait 0.5");
            Assert.False(run.Shows(Ticker));
            run.InWorld(() => run.Role.Give(21501, 1));
            run.WaitFor(Ticker + " label=\"[ff0000]Kim[-] obtained [ae4502]Legendary Sword[-]!\"");
            Assert.True(run.Shows(Main + "m_ONoticeBg"));
        }
    }

    [Fact]
    public void J8_TheRoleCardShowsTheRoleAndSavesTheSignatureButNotACancelledOne()
    {
        using (GameRun run = new GameRun())
        {
            run.LoginAs("lea", "Lea");
            run.Click(GameRun.Town + "PlayerInfo/Di3");
            run.WaitFor(Card + "nameLabel label=\"Lea\"");
            // The card shows the new role's level, id, gold and honour.
            Assert.True(run.Shows(Card + "lvNumLabel label=\"LV.1\""));
            Assert.True(run.Shows(Card + "roleUIDLabel label=\"" + run.Role.Id + "\""));
            Assert.True(run.Shows(Card + "goldValue label=\": 100000\""));
            Assert.True(run.Shows(Card + "honorValue label=\": 1000\""));

            // A cancelled edit closes the editor and leaves the signature label empty. Only a
            // confirmed signature is saved, shown on the card and stored on the role.
            run.Click(Card + "EditeBtn");
            Assert.True(run.Shows(Card + "editeContain/signInput label=\"This player has not written a signature.\""));
            run.Type(Card + "editeContain/signInput", "Not this");
            run.Click(Card + "editeContain/CancleBtn");
            Assert.False(run.Shows(Card + "editeContain"));
            Assert.True(run.Shows(Card + "roleName label=\"\""));

            run.Click(Card + "EditeBtn");
            run.Type(Card + "editeContain/signInput", "Hunting trolls");
            run.Click(Card + "editeContain/ConfirmBtn");
            run.WaitFor(Card + "roleName label=\"Hunting trolls\"");
            Assert.Contains("Signature saved", run.Line(GameRun.Tip));
            Assert.Equal("Hunting trolls", run.Role.Sign);
        }
    }

    [Fact]
    public void J9_TheAttributeDetailShowsTheHerosAttributes()
    {
        using (GameRun run = new GameRun())
        {
            run.LoginAs("max", "Max");
            run.Click(GameRun.Bar + "EquipBtn");
            run.Click(GameRun.Windows + "EquipWindow/Attributes/MoreAttributeBtn");
            run.WaitFor(Detail + "m_oRoleName label=\"Max\"");
            // The grade shown is the role's battle score as computed on the server side.
            Assert.True(run.Shows(Detail + "m_oGradeValue label=\"" + run.Role.BattleScore() + "\""));
            string rows = Detail + "AttrList/gridObject/AttrDetailItem(Clone)";
            Assert.True(run.Shows(rows + "/m_oTitleLabel label=\"Primary Attributes\""));
            Assert.True(run.Shows(rows + "#2/m_oText1Label label=\"Strength\""));
            Assert.True(run.Shows(rows + "#2/m_oValue1Label label=\"" + run.Role.Attribute(AttrEnum.ATTR_STR) + "\""));
            Assert.True(run.Shows(rows + "#11/m_oText1Label label=\"Max HP\""));
            Assert.True(run.Shows(rows + "#11/m_oValue1Label label=\"" + run.Role.Attribute(AttrEnum.ATTR_MAXHP) + "\""));
            // Strength's description grows with its value: with strength 15 it reads (Attack
            // +15~30,Physical Resist +15).
            int strength = run.Role.Attribute(AttrEnum.ATTR_STR);
            Assert.Equal("(Attack +" + strength + "~" + strength * 2 + ",Physical Resist +" + strength + ")", run.Label(rows + "#3/m_oText2Label"));
            Assert.True(run.Shows(rows + "#27/m_oText1Label label=\"Critical\""));
            // Only the start of the critical description is compared.
            Assert.StartsWith("(At level 1: critical chance +", run.Label(rows + "#28/m_oText2Label"));
        }
    }

    [Fact]
    public void J9_TheMercenarysSheetDescribesWhatEachPrimaryAttributeGives()
    {
        using (GameRun run = new GameRun())
        {
            run.LoginAs("mia", "Mia");
            run.Click(GameRun.Bar + "EquipBtn");
            run.Click(GameRun.Windows + "EquipWindow/TopWidget/MercenaryIcon1");
            run.Click(GameRun.Windows + "EquipWindow/Attributes/MoreAttributeBtn");
            run.Click(GameRun.Windows + "EquipWindow/MercAttDetail(Clone)/MoreBtn");
            // In the first mercenary's more-attributes list, intellect sits at row #3 and stamina
            // at row #4.
            string rows = GameRun.Windows + "EquipWindow/MercAttDetail(Clone)/moreattr/parent/prefab(Clone)";
            Assert.Equal("Intellect", run.Label(rows + "#3/NameLable"));
            // Intellect gives magic resist equal to its own shown value.
            Assert.Equal("(Magic Resist +" + run.Label(rows + "#3/ValueLable") + ")", run.Label(rows + "#3/desLable"));
            Assert.Equal("Stamina", run.Label(rows + "#4/NameLable"));
            // Stamina's description is built from the shown value: stamina 12 reads (Max HP
            // +120,Crit Resist +12).
            int stamina = int.Parse(run.Label(rows + "#4/ValueLable"));
            Assert.Equal("(Max HP +" + stamina * 10 + ",Crit Resist +" + stamina + ")", run.Label(rows + "#4/desLable"));
        }
    }
}
