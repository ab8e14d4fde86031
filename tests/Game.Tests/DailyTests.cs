/*
 * Drives a running game client end to end through the daily features: the task window with its
 * daily and growth tabs and chests, the activity board and its info popups, the monthly check-in,
 * and the new-player guide. Each test opens its own GameRun, logs a role in and clicks through UI
 * paths built from the constants below. It then checks both what is shown and the role's values.
 * Tests that need a prepared role create and change it through InWorld before logging in, so the
 * client meets that state from the start. OpenCheckIn is the shared route to the check-in window
 * for both check-in tests.
 */
using System;
using System.Globalization;
using GameServer;
using Xunit;

/// <summary>Jobs J40-J43: tasks, the activity board, the check-in and the new-player guide.</summary>
public class DailyTests
{
    /// <summary>
    /// UI paths are strings joined from these prefixes; objects that share a name are told apart by
    /// a #n suffix, and a bare name stands for the first of them.
    /// </summary>
    const string Task = GameRun.Windows + "TaskWindow/";
    const string Rows = Task + "ScrollView/Grid/";
    const string Board = GameRun.Windows + "ActivityWindow/";
    /// <summary>
    /// Tiles names the activity tile itself, not a folder, so callers append either "/child" or a
    /// "#n" suffix directly.
    /// </summary>
    const string Tiles = Board + "bottomScollview/bottomGrid/bottomItemPrefab(Clone)";
    const string CheckIn = GameRun.Windows + "CheckInWindow/";
    const string Guide = GameRun.Windows + "GuideWindow/";

    [Fact]
    public void J40_TasksShowProgressAGrowthTaskAndAChestPayAndGoToOpensTheWindow()
    {
        using (GameRun run = new GameRun())
        {
            run.LoginAs("fay", "Fay");
            run.Click(GameRun.Town + "Aufgabe");
            run.WaitFor(Rows + "6/NameLab");
            // Before anything is claimed, daily row 0 stands at 1 of 3, row 4 carries the M_Pass
            // sprite and the window's CurValue reads 45.
            Assert.True(run.Shows(Rows + "0/ProgressLab label=\"1/3\""));
            Assert.True(run.Shows(Rows + "1/NameLab label=\"Daily Check-in\""));
            Assert.True(run.Shows(Rows + "4/RewardState sprite=M_Pass"));
            Assert.True(run.Shows(Task + "CurValue label=\"45\""));

            run.Click(Task + "TabWidget/GrowTab");
            Assert.True(run.Shows(Rows + "0/NameLab label=\"Level Up I\""));
            // Gold and diamonds are read before the claim so rewards can be checked as
            // differences. Claiming the first growth task adds 2000 gold and 20 diamonds, and the
            // row moves on to the next task in its chain, already at 5 of 10.
            long gold = run.Role.Gold;
            int diamond = run.Role.Diamond;
            run.Click(Rows + "0/GetRewardBtn");
            run.WaitFor(Rows + "0/NameLab label=\"Level Up II\"");
            Assert.True(run.Shows(Rows + "0/ProgressLab label=\"5/10\""));
            Assert.Equal(gold + 2000, run.Role.Gold);
            Assert.Equal(diamond + 20, run.Role.Diamond);

            // Chest 0 pays a further 2000 gold, hence gold + 4000 counted from the value read
            // before the growth claim; chest 2 stays unclaimed.
            run.Click(Task + "Boxs/BoxBtn0");
            run.WaitFor(Task + "Boxs/BoxBtn0/Rewared");
            Assert.False(run.Shows(Task + "Boxs/BoxBtn2/Rewared"));
            Assert.Equal(gold + 4000, run.Role.Gold);

            // Go To on the check-in row closes the task window and opens the activity board, which
            // is why the wait is on a board tile.
            run.Click(Task + "TabWidget/dailyTab");
            run.Click(Rows + "1/GotoBtn");
            run.WaitFor(Tiles + "/instuction label=\"Daily Check-in\"");
            Assert.False(run.Shows("TaskWindow"));
        }
    }

    [Fact]
    public void J41_TheBoardListsTheActivitiesAndShowsATilesInfo()
    {
        using (GameRun run = new GameRun())
        {
            run.LoginAs("gil", "Gil");
            run.Click(GameRun.Town + "Activity");
            // Waiting for the third tile means the bottom list is built. The first tile carries
            // the Hot badge, and the top list and the page dots each have at least two entries.
            run.WaitFor(Tiles + "#3/instuction label=\"First Recharge\"");
            Assert.True(run.Shows(Tiles + "/jiaobiao sprite=Hot"));
            Assert.True(run.Shows(Board + "topScrollview/topWrapContent/topItemPrefab(Clone)#2"));
            Assert.True(run.Shows(Board + "pointContain/point(Clone)#2"));

            run.Click(Tiles + "#2/bg");
            // The expected text has no closing quote, giving only the start of a longer popup
            // text.
            Assert.True(run.Shows(Board + "popContain/popInstrunction label=\"Welcome, adventurer!"));
            // Confirm hides the popup; the top tile's bg then opens the same popup with that
            // tile's own text.
            run.Click(Board + "popContain/ConfirmBtn");
            Assert.False(run.Shows(Board + "popContain"));

            run.Click(Board + "topScrollview/topWrapContent/topItemPrefab(Clone)/bg");
            Assert.True(run.Shows(Board + "popContain/popInstrunction label=\"This week every boss drops double gold.\""));
        }
    }

    [Fact]
    public void J42_TheDailyCheckInAndTheMonthRewardPay()
    {
        using (GameRun run = new GameRun())
        {
            run.LoginAs("hal", "Hal");
            // A fresh role has not checked in yet, so day 1 has no Get mark, while day 7 already
            // shows its item icon.
            OpenCheckIn(run);
            Assert.True(run.Shows(CheckIn + "Days/IconBg7/Icon sprite=equip_21201"));
            Assert.False(run.Shows(CheckIn + "Days/IconBg1/Get"));

            long gold = run.Role.Gold;
            // The daily claim pays 100 gold and marks day 1. Confirm then claims the first month
            // reward, bringing the total to 300, so that reward pays 200 and counts one month day.
            // The second month reward stays unmarked.
            run.Click(CheckIn + "GetBtn");
            run.WaitFor(CheckIn + "Days/IconBg1/Get");
            Assert.Equal(gold + 100, run.Role.Gold);

            run.Click(CheckIn + "Confirm");
            run.WaitFor(CheckIn + "ScrollView/srollviewGrid/itemPrefab(Clone)/getGo");
            Assert.False(run.Shows(CheckIn + "ScrollView/srollviewGrid/itemPrefab(Clone)#2/getGo"));
            Assert.Equal(gold + 300, run.Role.Gold);
            Assert.Equal(1, run.Role.CheckInMonthDays);
        }
    }

    [Fact]
    public void J42_ASecondCheckInTheSameDayShowsTheWarningAndSendsNothing()
    {
        using (GameRun run = new GameRun())
        {
            Role role = run.AddRole("ivy", "Ivy");
            // Marking one day as already checked in today, before login, puts the role in the
            // state that a second click meets.
            run.InWorld(() =>
            {
                role.CheckInDays = 1;
                role.CheckInDayLast = DateTime.Today;
            });
            run.LoginAs("ivy", "Ivy");
            OpenCheckIn(run);
            Assert.True(run.Shows(CheckIn + "Days/IconBg1/Get"));

            long gold = run.Role.Gold;
            // The refused click only shows the warning tip: the day count and the gold stay as
            // they were.
            run.Click(CheckIn + "GetBtn");
            Assert.Contains("You have already checked in today", run.Line(GameRun.Tip));
            Assert.Equal(1, role.CheckInDays);
            Assert.Equal(gold, run.Role.Gold);
        }
    }

    [Fact]
    public void J43_TheGuideLeadsANewRoleThroughItsFirstSteps()
    {
        // The run is started with --guide, and the new role's first steps are led by the guide
        // window.
        using (GameRun run = new GameRun("--guide"))
        {
            run.LoginAs("jon", "Jon");
            // The first guide step points at the battle button over a mask layer; each click on a
            // guide button opens its window, and the guide moves on to the next button.
            run.WaitFor(Guide + "BattleBtn(Clone)");
            Assert.True(run.Shows(Guide + "DialogBG/tips label=\"Your hero fights monsters on his own"));
            Assert.True(run.Shows(Guide + "MaskLayer"));

            run.Click(Guide + "BattleBtn(Clone)");
            run.WaitFor(Guide + "PackBtn(Clone)");
            Assert.True(run.Shows(GameRun.Windows + "BattleWindow"));
            // Step 101 is stored once the battle step is done. After the return to town the guide
            // window is gone and the role is at group 1, step 103.
            Assert.Equal(101, run.Role.GuideStep);

            run.Click(Guide + "PackBtn(Clone)");
            run.WaitFor(Guide + "MainTownBtn(Clone)");
            Assert.True(run.Shows(GameRun.Windows + "PackWindow"));

            run.Click(Guide + "MainTownBtn(Clone)");
            run.WaitFor(GameRun.Town + "Aufgabe");
            Assert.False(run.Shows("GuideWindow"));
            Assert.Equal(1, run.Role.GuideGroup);
            Assert.Equal(103, run.Role.GuideStep);
        }
    }

    [Fact]
    public void J43_ARoleThatLeftDuringTheGuideResumesAtTheStepAfterItsLast()
    {
        using (GameRun run = new GameRun("--guide"))
        {
            // Group 1 with step 101 stored is the state left after the battle step, so the guide
            // must resume at the pack step and not show the battle button again.
            Role role = run.AddRole("kim", "Kim");
            run.InWorld(() =>
            {
                role.GuideGroup = 1;
                role.GuideStep = 101;
            });
            run.LoginAs("kim", "Kim");
            run.WaitFor(Guide + "PackBtn(Clone)");
            Assert.True(run.Shows(Guide + "DialogBG/tips label=\"Loot goes straight into your bag."));
            Assert.False(run.Shows(Guide + "BattleBtn(Clone)"));
        }
    }

    static void OpenCheckIn(GameRun run)
    {
        run.Click(GameRun.Town + "Activity");
        run.WaitFor(Tiles + "/instuction label=\"Daily Check-in\"");
        run.Click(Tiles + "/bg");
        // The label uses the English month name, so the name is formatted with the invariant
        // culture and does not depend on the machine's culture.
        string month = DateTime.Today.ToString("MMMM", CultureInfo.InvariantCulture);
        run.WaitFor(CheckIn + "dateLabel label=\"" + month + " Check-in\"");
    }
}
