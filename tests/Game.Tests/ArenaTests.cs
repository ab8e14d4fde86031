/*
 * Drives the client through the arena, rankings and profile windows by clicking widget paths and
 * reading their labels, then checks the results against the server's role and world. Each test
 * opens a GameRun inside using, so disposing it ends that session. Rank reads the server ladder
 * inside run.InWorld, and Until polls server state that a click changes asynchronously. Expected
 * amounts follow from what a fresh role starts with, for example 1050 honor after a 50-honor win.
 */
using System;
using System.Linq;
using GameServer;
using Xunit;

/// <summary>Jobs J34-J36: the arena, the rankings and another player's profile.</summary>
public class ArenaTests
{
    /// <summary>
    /// Paths are the Windows prefix plus widget names. Arena challenger rows are addressed by
    /// appending an index, as in Rows + 2.
    /// </summary>
    const string Arena = GameRun.Windows + "ArenaWindow/";
    const string Rows = Arena + "ChallengerWidget/ChanllengerInfoItem";
    const string List = GameRun.Windows + "RankingListPanel/";
    const string Overview = GameRun.Windows + "RankingWindow/grid/prefab(Clone)";
    const string Profile = GameRun.Windows + "FriendEquipWindow/";

    /// <summary>
    /// Returns the role's 1-based place on the ladder. The value is assigned inside the callback,
    /// so this depends on InWorld having run it before returning. A role missing from the ladder
    /// gets IndexOf -1, so Rank gives 0.
    /// </summary>
    static int Rank(GameRun run)
    {
        int rank = 0;
        run.InWorld(() => rank = run.World.Ladder.IndexOf(run.Role.Id) + 1);
        return rank;
    }

    [Fact]
    public void J34_TheArenaChallengesAnOpponentThenSellsTheCooldownAndAnAttempt()
    {
        using (GameRun run = GameRun.Open("arna", GameRun.Town + "DieArena"))
        {
            // Waiting for row 2 makes sure all three challenger rows are shown before the weakest
            // one is chosen.
            run.WaitFor(Rows + "2/FightLab");
            Assert.Equal("Challenges left: 5", run.Label(Arena + "ChallengTimes"));
            Assert.Equal(Rank(run) + "th", run.Label(Arena + "RoleInfoWidget/RoleInfoItem/RankLab"));
            // Picks the row with the lowest fight score among rows 0 to 2. OrderBy is stable, so a
            // tie goes to the lower index.
            int weakest = Enumerable.Range(0, 3).OrderBy(i => int.Parse(run.Label(Rows + i + "/FightLab"))).First();
            string name = run.Label(Rows + weakest + "/NameLab");
            string rank = run.Label(Rows + weakest + "/RankLab");

            run.Click(Rows + weakest + "/ChallengBtn");
            run.WaitFor("Victory! Rewards: HonorX50");
            Assert.Contains(name + "[-] is defeated", run.Screen);
            Assert.Equal(1050, run.Role.Honor);
            // The player takes the defeated opponent's place. If that opponent showed "7th", the
            // new Rank plus the last two characters "th" must rebuild "7th", so Rank is 7.
            Assert.Equal(rank, Rank(run) + rank.Substring(rank.Length - 2));

            run.Click(GameRun.Bar + "MainTownBtn");
            run.Click(GameRun.Town + "DieArena");
            // The win starts a cooldown. Matching only "09:" leaves the seconds free.
            run.WaitFor(Arena + "ChallengTimes label=\"Next challenge in 09:");
            run.Click(Arena + "BuyCDBtn");
            Assert.Equal("X100", run.Label("ConfirmBox(Clone)/Icon/IconTips"));
            run.Click(GameRun.Confirm);
            // Clearing the cooldown brings back the attempt count. It stays at 4 until an attempt
            // is bought below.
            run.WaitFor(Arena + "ChallengTimes label=\"Challenges left: 4\"");
            // 1900 is the starting diamonds minus the 100 shown in the confirm box. The bought
            // attempt then costs 50 more, giving 1850.
            Assert.Equal(1900, run.Role.Diamond);

            run.Click(Arena + "BuyTimeBtn");
            Assert.Equal("X50", run.Label("ConfirmBox(Clone)/Icon/IconTips"));
            run.Click(GameRun.Confirm);
            run.WaitFor(Arena + "ChallengTimes label=\"Challenges left: 5\"");
            Assert.Equal(1850, run.Role.Diamond);
            Assert.Equal(1, run.Role.ArenaBuyTimes);
        }
    }

    [Fact]
    public void J34_AChallengeDuringTheCooldownIsRefusedAndOffersToClearIt()
    {
        // The setup callback ends the cooldown five minutes from now, so the label already reads
        // 04: by the time it is shown.
        using (GameRun run = GameRun.Open("arnb", GameRun.Town + "DieArena", role => role.ArenaCdEnd = DateTime.Now.AddMinutes(5)))
        {
            run.WaitFor(Arena + "ChallengTimes label=\"Next challenge in 04:");
            int rank = Rank(run);

            run.Click(Rows + "0/ChallengBtn");

            run.WaitFor("Challenge is cooling down");
            Assert.Equal("Clear the challenge cooldown?", run.Label("ConfirmBox(Clone)/Content"));
            // A refused challenge must change nothing: no battle window opens, all 5 attempts
            // remain and the rank stays the same.
            Assert.False(run.Shows("BattleWindow"));
            Assert.Equal(5, run.Role.ArenaTimes);
            Assert.Equal(rank, Rank(run));
        }
    }

    [Fact]
    public void J35_TheRankingsShowTheLeadersEachCategorysListAndTheArenaTab()
    {
        using (GameRun run = GameRun.Open("ranka", GameRun.Town + "Rank"))
        {
            // Waiting for entry #6 and finding no #7 fixes the overview at six categories, with #5
            // being the arena entry.
            run.WaitFor(Overview + "#6/More");
            Assert.False(run.Shows(Overview + "#7"));
            Assert.True(run.Shows(Overview + "#5/RankingTypeSwitch sprite=Rank_Arena"));
            Assert.Equal("Arena Champion", run.Label(Overview + "#5/Name"));
            Assert.Equal("LV.10", run.Label(Overview + "#6/LvLabel"));

            run.Click(Overview + "#2/More");
            run.WaitFor(List + "TitleLable label=\"Warriors\"");
            Assert.Equal("Your rank: 1", run.Label(List + "MyrankLabel"));
            Assert.Equal("RANKA", run.Label(List + "scroll/grid/prefab(Clone)/Name"));
            run.Click(List + "CloseBtn");
            run.Click(Overview + "#6/More");
            run.WaitFor(List + "TitleLable label=\"Level\"");
            int ranked = 0;
            run.InWorld(() => ranked = run.World.Ladder.Count);
            // Counts only direct rows of the grid, meaning screen lines under scroll/grid/ with no
            // further '/', so each row's child labels are left out. The count must equal the
            // ladder length.
            Assert.Equal(ranked, run.Screen.Split('\n').Count(l => l.StartsWith(List + "scroll/grid/") && l.IndexOf('/', (List + "scroll/grid/").Length) < 0));
            Assert.Equal("LV.10", run.Label(List + "scroll/grid/prefab(Clone)/LvLabel"));
            // Rows are ordered by level, so LV.10 comes before LV.8.
            Assert.Equal("LV.8", run.Label(List + "scroll/grid/prefab(Clone)#2/LvLabel"));
            run.Click(List + "CloseBtn");

            run.Click(GameRun.Bar + "MainTownBtn");
            run.Click(GameRun.Town + "DieArena");
            run.WaitFor(Arena + "TabWidget/RankTab");
            run.Click(Arena + "TabWidget/RankTab");
            run.WaitFor(List + "TitleLable label=\"Arena\"");
            Assert.Equal("Your rank: " + Rank(run), run.Label(List + "MyrankLabel"));
            Assert.Equal("Arena Champion", run.Label(List + "scroll/grid/prefab(Clone)/Name"));
            Assert.Equal("NO.4", run.Label(List + "scroll/grid/prefab(Clone)#4/rankLable"));
        }
    }

    [Fact]
    public void J36_AProfileOpensFromAnArenaOpponentAndSendsAFriendRequest()
    {
        // A bare GameRun lets a second role be added before logging in, so that role can appear as
        // an opponent.
        using (GameRun run = new GameRun())
        {
            run.AddRole("annb", "Ann");
            run.LoginAs("viewa", "VIEWA");
            run.Click(GameRun.Town + "DieArena");
            run.WaitFor(Rows + "0/NameLab");
            string name = run.Label(Rows + "0/NameLab");
            // Looks up the shown opponent on the server by its display name, so the profile's
            // numbers and equipment can be compared with its real data.
            Role other = run.World.FindRole(name);
            Assert.NotNull(other);

            run.Click(Rows + "0/PhotoBtn");
            run.WaitFor(Profile + "m_OPlayerName label=\"" + name + "\"");
            Assert.Equal(other.BattleScore().ToString(), run.Label(Profile + "m_OPlayerCombat"));
            // Only the first slot is equipped. Its sprite name joins equip_2, the career and 101,
            // and slot 2 shows no icon.
            Assert.True(run.Shows(Profile + "MiddleWidget/Equip1/Icon sprite=equip_2" + other.Career + "101"));
            Assert.False(run.Shows(Profile + "MiddleWidget/Equip2/Icon"));

            run.Click(Profile + "MiddleWidget/Equip1");
            run.WaitFor(BagTests.Detail + "TopFrame/Instruction label=\"Main Hand\"");
            run.Click(GameRun.Windows + "EquipDetailWindow/CloseBtn");
            run.Click(Profile + "MiddleWidget/AddFriendBtn");
            // The friend request reaches the server asynchronously, so the test polls for it
            // instead of asserting at once.
            Until(() => other.FriendRequests.Contains(run.Role.Id));
        }
    }

    [Fact]
    public void J36_AProfileOpensFromARankingRow()
    {
        using (GameRun run = new GameRun())
        {
            run.AddRole("anna", "Ann", 3, 0);
            run.LoginAs("viewb", "VIEWB");
            run.Click(GameRun.Town + "Rank");
            run.WaitFor(Overview + "#4/More");
            run.Click(Overview + "#4/More");
            run.WaitFor(List + "TitleLable label=\"Mages\"");
            // Takes the screen line of the row whose Name label reads Ann and keeps the path
            // before the first space. Dropping "/Name" then leaves the row itself to click.
            string row = run.Screen.Split('\n').First(l => l.StartsWith(List) && l.EndsWith("/Name label=\"Ann\"")).Split(' ')[0];
            run.Click(row.Substring(0, row.Length - "/Name".Length));
            run.WaitFor(Profile + "m_OPlayerName label=\"Ann\"");
            Assert.Equal("13", run.Label(Profile + "m_oIntelligenceValue"));
        }
    }

    /// <summary>Waits (up to 10 s) until the server's state satisfies done.</summary>
    static void Until(Func<bool> done)
    {
        // Calls done before the first sleep, so a condition that is already met returns at once.
        // After that it checks every 100 ms and fails the test once 10 seconds pass.
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(clock.Elapsed.TotalSeconds < 10, "the server never got there");
            System.Threading.Thread.Sleep(100);
        }
    }
}
