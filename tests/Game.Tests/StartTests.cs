/*
 * Covers login, role creation, a second login of the same account, and a pushed change of gold.
 * Each test opens its own GameRun, and the client's screen is checked against the server world's
 * state. AddRole prepares an account that already has a role, while Enter leaves a new account at
 * the role creation window. The duplicate-login test runs a second client from the first with
 * Another and checks both of them.
 */
using GameServer;
using Xunit;

/// <summary>Jobs J2-J5: logging in, creating a role, the session and the role's data pushes.</summary>
public class StartTests
{
    [Fact]
    public void J2_AnExistingAccountLogsInAndTheTownShowsItsRole()
    {
        using (GameRun run = new GameRun())
        {
            run.AddRole("ann", "Ann");

            run.LoginAs("ann", "Ann");

            Assert.True(run.Shows(GameRun.Town + "PlayerInfo/lvNumLabel label=\"1\""));
            // A role starts with 100000 gold and 2000 diamonds; the gold push test below builds on
            // that gold.
            Assert.True(run.Shows(GameRun.Town + "PlayerInfo/GoldBg/goldNumLabel label=\"100000\""));
            Assert.True(run.Shows(GameRun.Town + "PlayerInfo/DiamondBg/diamondNumLabel label=\"2000\""));
            Assert.False(run.Shows("LoginWindow"));
        }
    }

    [Fact]
    public void J3_ANewAccountCreatesARoleOfTheChosenClassAndEnters()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter("bob");
            // Role3 shows the Career_Master sprite, and choosing it gives the created role career
            // 3, as the assert below checks.
            Assert.True(run.Shows(GameRun.CreateRole + "Role3/careerss sprite=Career_Master"));

            run.Click(GameRun.CreateRole + "Role3");
            run.Type(GameRun.CreateRole + "NameInput", "Bob");
            run.Click(GameRun.CreateRole + "CreatBtn");

            run.WaitFor(GameRun.Town + "PlayerInfo/nameLabel label=\"Bob\"");
            Assert.Equal(3, run.Role.Career);
            Assert.Equal("Bob", run.Role.Name);
        }
    }

    [Fact]
    public void J3_AnEmptyNameShowsTheTipAndCreatesNothing()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter("cat");

            // The name field is emptied before CreatBtn is clicked.
            run.Type(GameRun.CreateRole + "NameInput", "");
            run.Click(GameRun.CreateRole + "CreatBtn");

            run.WaitFor("UIRoot/Camera/Tips/msgLable label=");
            Assert.Contains("角色名不能为空", run.Line(GameRun.Tip));
            Assert.True(run.Shows(GameRun.CreateRole + "CreatBtn"));
            // Besides the tip, no role may exist in the server world.
            Assert.Empty(run.World.Roles);
        }
    }

    [Fact]
    public void J4_ASecondLoginSendsTheFirstGameBackToTheLoginWindow()
    {
        using (GameRun first = new GameRun())
        {
            first.AddRole("dan", "Dan");
            first.LoginAs("dan", "Dan");
            // The inner using disposes the second client before the first one.
            using (GameRun second = first.Another())
            {
                second.LoginAs("dan", "Dan");

                // The second login pushes an Error box to the first client, and confirming it
                // returns that client to the login window.
                first.WaitFor("ConfirmBox(Clone)/Type_OK/Confirm");
                Assert.True(first.Shows("ConfirmBox(Clone)/Title label=\"Error\""));
                first.Click("ConfirmBox(Clone)/Type_OK/Confirm");

                first.WaitFor(GameRun.Login + "SelectedSerPanel/BeginBtn");
                Assert.False(first.Shows("MainTownWindow"));
                Assert.False(first.Shows("ConfirmBox(Clone)"));
                Assert.True(second.Shows(GameRun.Town + "PlayerInfo/nameLabel label=\"Dan\""));
            }
        }
    }

    [Fact]
    public void J5_AGoldPushChangesTheGoldTheTownShows()
    {
        using (GameRun run = new GameRun())
        {
            run.LoginAs("eve", "Eve");

            // Gold is added on the server side, and the client has to show it from the push alone:
            // 100000 + 500 = 100500.
            run.InWorld(() => run.Role.AddGold(500, 1));

            run.WaitFor(GameRun.Town + "PlayerInfo/GoldBg/goldNumLabel label=\"100500\"");
            Assert.Contains("+500", run.Line(GameRun.Tip));
            Assert.Equal(100500, run.Role.Gold);
        }
    }
}
