/*
 * Plays the battle screen against a server whose role state each test shapes before login, then
 * checks the map panel, the combat log, the report windows and the role fields the server saves.
 * Open logs in with the battle window already shown, and the role setups place the role just
 * before a boss or an elite stage so that a fight can start at once. Fast speeds up replays
 * through a chat command, which the boss and elite tests send before any fight that must finish
 * within the wait. Most steps wait for a label or log line and then compare the role's gold,
 * diamonds, maps or counters with what the screen reports.
 */
using System;
using GameServer;
using Xunit;

/// <summary>Jobs J10-J15: the idle battle and the maps, the boss fight, rush, the offline report,
/// story dialogs and elite stages.</summary>
public class BattleTests
{
    public const string Battle = GameRun.Windows + "BattleWindow/";
    /// <summary>
    /// Nodes with no suffix matches the first map node; the "#n" forms pick the later clones, so
    /// "#5" is the node named Troll Bridge.
    /// </summary>
    const string Nodes = Battle + "MapPanel/ItemPoint/MapNode(Clone)";
    const string Log = Battle + "LogPanel/ScrollView/Wrap/";
    const string Report = GameRun.Windows + "ReportWindow/";
    const string Box = "ConfirmBox(Clone)/";

    /// <summary>A role the server has, as the test sets it up, logged in with the battle window open.</summary>
    static GameRun Open(string account, Action<Role> setUp = null)
    {
        // A no-op delegate stands in for a missing setup, so GameRun.Open always receives one.
        GameRun run = GameRun.Open(account, GameRun.Bar + "BattleBtn", setUp ?? (role => { }));
        // Waiting for the scene name means every caller starts with the battle window drawn.
        run.WaitFor(Battle + "SceneName");
        return run;
    }

    /// <summary>Replays fights five times as fast (the chat's "&&speed" command).</summary>
    static void Fast(GameRun run)
    {
        // The command only works when typed and sent like any other chat message.
        run.Type(Battle + "ChatPanel/input", "&&speed 5");
        run.Click(Battle + "ChatPanel/SendBtn");
    }

    /// <summary>The boss of the role's next map is due, and that map is map 3 (it has no dialog).</summary>
    static void BossOfMap3(Role role)
    {
        // Map 2 is the highest cleared and map 3 the current one; MaxStay = 100 is what the boss
        // tests wait on, for BossProgress to reach 1.
        role.MaxMapId = 2;
        role.CurMapId = 3;
        role.MaxStay = 100;
    }

    [Fact]
    public void J10_TheIdleBattleRunsOnTheRolesMapAndAnotherOpenMapIsChosen()
    {
        using (GameRun run = Open("ida"))
        {
            // Set on the world after login so the idle fights pay gold and exp, which the gold
            // check below depends on.
            run.World.IdlePays = true;
            Assert.True(run.Shows(Battle + "SceneName label=\"Forest Edge\""));
            Assert.True(run.Shows("[ffd700]Now fighting on Forest Edge.[-]"));
            Assert.True(run.Shows(Nodes + "/NameLable label=\"Forest Edge\""));
            Assert.True(run.Shows(Nodes + "#5/NameLable label=\"Troll Bridge\""));
            Assert.True(run.Shows(Nodes + "#2/BGSps_Nor sprite=Node_Open"));
            Assert.True(run.Shows(Nodes + "#3/BGSps_Nor sprite=Node_Locked"));
            // The stand-in's idle fight brings monsters, and the attacks land on the art's hit_start.
            run.WaitFor("UIRoot/BattleLogic(Clone)/ActorLayer/Actor#3");
            // "progress=0." matches any fraction, so this waits for some actor to have lost
            // health.
            run.WaitFor("Hp progress=0.");
            // Each idle fight pays the map's gold and exp.
            run.WaitFor(Battle + "ExpProgress progress=0.");
            Assert.True(run.Role.Gold > 100000);

            run.Click(Battle + "MapPanel/ShowChapterListBtn");
            string chapters = Battle + "MapPanel/chapterListPanel/scroll/Grid/ChapterListItem(Clone)";
            run.WaitFor(chapters + "#2/NameLable label=\"Ashen Hills\"");
            Assert.True(run.Shows(chapters + "/ItemBg sprite=Chapter_Current"));
            run.Click(chapters + "#2");
            // Chapter 2 is not reachable yet, so clicking it only gives a tip.
            Assert.Contains("Clear the previous stage first", run.Line(GameRun.Tip));
            // Clicking the current chapter closes the list.
            run.Click(chapters);
            Assert.False(run.Shows("chapterListPanel"));

            run.Click(Nodes + "#2");
            run.WaitFor(Battle + "SceneName label=\"Wolf Den\"");
            run.WaitFor("[ffd700]Now fighting on Wolf Den.[-]");
            Assert.True(run.Shows(Nodes + "#2/BGSps_Nor/quan"));
            // The map change is saved on the server, not just drawn.
            Assert.Equal(2, run.Role.CurMapId);
        }
    }

    [Fact]
    public void J10_ChangingMapDuringAFightShowsTheRefusalTip()
    {
        using (GameRun run = Open("jon", BossOfMap3))
        {
            run.WaitFor(Battle + "BossProgress progress=1");
            run.Click(Battle + "BossBtn");
            // The skip button shows only during a fight, so the map change below is tried
            // mid-fight.
            run.WaitFor(Battle + "SkipBtn");

            run.Click(Nodes + "#2");
            // The refusal tip is matched by its exact text.
            Assert.Contains("战斗中，禁止切换地图", run.Line(GameRun.Tip));
            // The current map must not have changed.
            Assert.NotEqual(2, run.Role.CurMapId);
        }
    }

    [Fact]
    public void J11_TheBossFightIsWonAndTheRoleMovesOnToTheNextMap()
    {
        using (GameRun run = Open("kim", BossOfMap3))
        {
            Fast(run);
            run.WaitFor(Battle + "BossProgress progress=1");
            run.Click(Battle + "BossBtn");
            run.WaitFor("Shaman Elder[-] (Lv.3) joins the battle");
            // The boss button stays disabled while the boss fight runs.
            Assert.True(run.Shows(Battle + "BossBtn disabled"));

            run.WaitFor("[ffd700]Victory! Rewards: GoldX1200ExpX600MedalX15[-]");
            run.WaitFor(Battle + "SceneName label=\"Boar Thicket\"");
            Assert.True(run.Shows(Nodes + "#3/BGSps_Nor sprite=Node_Pass"));
            Assert.True(run.Shows(Nodes + "#4/BGSps_Nor sprite=Node_Open"));
            Assert.Equal(3, run.Role.MaxMapId);
            Assert.Equal(4, run.Role.CurMapId);
            // Winning moves the role on: map 3 becomes the highest cleared, map 4 the current one,
            // and gold rises by the 1200 reward.
            Assert.Equal(101200, run.Role.Gold);
        }
    }

    [Fact]
    public void J12_AFreeRushThenAPaidOnePlayTheRushAndOpenTheReport()
    {
        using (GameRun run = Open("lea"))
        {
            run.Click(Battle + "RushBtn");
            run.WaitFor(Box + "Content label=\"Use a free rush now?\"");
            run.Click(GameRun.Confirm);
            run.WaitFor("UIRoot/BattleLogic(Clone)/TopLayer/RUSH_1");
            run.WaitFor(Report + "Title label=\"Rush Report\"");
            // 360 battles in 30 minutes is one battle every 5 seconds, the same rate as the
            // offline report's 120 battles in 10 minutes.
            Assert.True(run.Shows(Report + "Content/Text1 label=\"Fought for 00:30:00 on Forest Edge, 360 battles.\""));
            Assert.True(run.Shows(Report + "Content/Text label=\"Equipment dropped: 4\""));
            // The free rush uses up the one free count, so the next rush asks for diamonds.
            Assert.Equal(0, run.Role.RushCnt);
            run.Click(Report + "Confirm");
            Assert.False(run.Shows("ReportWindow"));

            run.Click(Battle + "RushBtn");
            run.WaitFor(Box + "Content label=\"Rush now for diamonds?\"");
            Assert.True(run.Shows(Box + "Icon/IconTips label=\"X20\""));
            run.Click(GameRun.Confirm);
            run.WaitFor(Report + "Title label=\"Rush Report\"");
            // The paid rush takes 20 diamonds, leaving 1980, and counts one bought rush.
            Assert.Equal(1980, run.Role.Diamond);
            Assert.Equal(1, run.Role.RushBuy);
        }
    }

    [Fact]
    public void J13_TheOfflineReportOpensAtEntryAndConfirmClosesIt()
    {
        using (GameRun run = new GameRun())
        {
            Role role = run.AddRole("max", "Max");
            // The leave time is set on the server before login, so the entry report covers ten
            // minutes away.
            run.InWorld(() => role.IdleLeftAt = DateTime.UtcNow.AddMinutes(-10));
            run.LoginAs("max", "Max");

            run.WaitFor(Report + "Title label=\"Offline Report\"");
            // Away ten minutes and the few seconds of logging in.
            Assert.Matches("Content/Text1 label=\"Fought for 00:10:0[0-9] on Forest Edge, 120 battles.\"", run.Line(Report + "Content/Text1"));
            Assert.True(run.Shows(Report + "Content/AttrItem/Num label=\"+2400\""));
            Assert.True(run.Shows(Report + "Content/AttrItem#2/Num label=\"+4800\""));
            // The white piece dropped was sold, as the role's auto-sell settings say.
            Assert.True(run.Shows(Report + "Content/Text label=\"Equipment dropped: 1\""));
            Assert.True(run.Shows(Report + "Content/Text#2 label=\"Sold automatically for:\""));
            Assert.True(run.Shows(Report + "Content/AttrItem#3/Num label=\"+60\""));

            run.Click(Report + "Confirm");
            Assert.False(run.Shows("ReportWindow"));
            Assert.Contains("Tips: Gold +972", run.LogText());
            // 104860 is the starting 100000 plus the +4800 row and the +60 from auto-sell.
            Assert.Equal(104860, run.Role.Gold);
        }
    }

    [Fact]
    public void J14_TheStoryDialogOfMap2PlaysBeforeItsBossAndClicksAdvanceIt()
    {
        // Only MaxStay is set, so the boss due is map 2's, which has a story dialog.
        using (GameRun run = Open("ned", role => role.MaxStay = 100))
        {
            run.WaitFor(Battle + "BossProgress progress=1");
            run.Click(Battle + "BossBtn");
            run.WaitFor(Battle + "Dialog/DialogItem_Type2/LabelContent label=\"The wolves here are restless.");
            Assert.True(run.Shows(Battle + "Dialog/DialogItem_Type2/SpriteAvatar sprite=Head_Warrior_M"));
            // The boss does not join while the dialog is open.
            Assert.False(run.Shows("joins the battle"));

            // Each mask click moves the dialog on one line: the role's line, the boss's reply, the
            // role again, and then it closes.
            run.Click(Battle + "Dialog/Mask");
            Assert.True(run.Shows(Battle + "Dialog/DialogItem_Type1/LabelContent label=\"Grrr... Leave, two-legs!"));
            Assert.True(run.Shows(Battle + "Dialog/DialogItem_Type1/SpriteAvatar sprite=BossHead_1102"));
            run.Click(Battle + "Dialog/Mask");
            Assert.True(run.Shows(Battle + "Dialog/DialogItem_Type2#2/LabelContent label=\"A master?"));
            run.Click(Battle + "Dialog/Mask");
            Assert.False(run.Shows(Battle + "Dialog"));
            run.WaitFor("Alpha Wolf[-] (Lv.2) joins the battle");
            // The dialog is saved as seen so that it is not played again.
            Assert.Contains((short)2, run.Role.Dramas);
        }
    }

    [Fact]
    public void J15_AnEliteStageIsLostABeatenOneSweptAndAnAttemptAdded()
    {
        // Elite stages up to 105 are open, stages up to 103 can be swept, and two attempts remain.
        using (GameRun run = Open("oli", role => { role.EliteMaxMapId = 105; role.EliteSweepMapId = 103; role.EliteTimes = 2; }))
        {
            Fast(run);
            run.Click(Battle + "MapPanel/showEliteBtn");
            run.WaitFor(Nodes + "#5/BGSps_Elite sprite=EliteNode_Open");
            Assert.True(run.Shows(Nodes + "#3/BGSps_Elite sprite=EliteNode_Pass"));
            Assert.True(run.Shows(Battle + "MapPanel/EliteTimes/TimesLable label=\"2\""));

            // The open stage is fought; its boss is too strong, and the result shows after the fight.
            run.Click(Nodes + "#5");
            run.WaitFor("Bridge Troll[-] (Lv.5) joins the battle");
            // The fail window only opens once the lost fight has finished playing.
            run.WaitFor(GameRun.Windows + "EliteFail/Icon sprite=Boss_1105_Unopened");
            Assert.True(run.Shows("[ffd700]Defeat. [-]"));
            run.Click(GameRun.Windows + "EliteFail/CloseBtn");

            // A beaten stage is swept: won at once.
            run.Click(Nodes + "#3");
            string won = GameRun.Windows + "EliteSuccess/";
            run.WaitFor(won + "CoinLable label=\"360\"");
            Assert.True(run.Shows(won + "ExpLable label=\"180\""));
            Assert.True(run.Shows(won + "EqIcon sprite=equip_21201"));
            Assert.True(run.Shows(won + "ItemCount label=\"6\""));
            run.Click(won + "CloseBtn");
            // The lost fight and the sweep each used one attempt, taking the count from 2 to 0.
            run.WaitFor(Battle + "MapPanel/EliteTimes/TimesLable label=\"0\"");

            run.Click(Nodes + "#3");
            // With no attempts left, clicking a stage asks to spend one item for an attempt.
            run.WaitFor(Box + "Icon/IconTips label=\"x1\"");
            run.Click(GameRun.Confirm);
            run.WaitFor(Battle + "MapPanel/EliteTimes/TimesLable label=\"1\"");
            Assert.Equal(1, run.Role.ItemCount(10021));
            // One 10021 remains, and the loss left the highest elite stage at 105.
            Assert.Equal(105, run.Role.EliteMaxMapId);
        }
    }
}
