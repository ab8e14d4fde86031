/*
 * Client-and-server tests for friends and mail, each driving a GameRun through screen paths with
 * Click, Type and WaitFor and then checking both the screen and the server's Role records.
 * Two-player tests log a second client in through Another(), so one player's action can be seen on
 * the other's screen and role. Where a test needs state the UI can't make, it sets it up with
 * AddRole or changes it inside InWorld before clicking. The labels and counts asserted depend on
 * the seeded players, friends and mails each login name starts with.
 */
using System.Linq;
using GameServer;
using Xunit;

/// <summary>Jobs J37-J39: friends and requests, system mail, personal mail.</summary>
public class FriendsMailTests
{
    /// <summary>
    /// Path prefixes for the two windows; the list prefixes end in "/" so an item name such as
    /// Mail0 or Item(Clone)#2 can be appended.
    /// </summary>
    const string Friends = GameRun.Windows + "FriendWindow/";
    const string Mail = GameRun.Windows + "MailWindow/";
    const string SystemList = Mail + "SystemMailListPanel/scrollView/customWrapPanel/";
    const string PersonalList = Mail + "PersonalMailPanel/scrollView/customWrapPanel/";
    const string Write = Mail + "WriteMailPanel/";

    [Fact]
    public void J37_APlayerAsksAnotherByIdAndTheOtherAccepts()
    {
        // Ben already has one request when he opens the window. Amy's request makes it two and
        // shows as the second item. Accepting drops the count back to one and makes Amy his third
        // friend.
        using (GameRun amy = new GameRun())
        {
            amy.LoginAs("amy", "Amy");
            using (GameRun ben = amy.Another())
            {
                ben.LoginAs("ben", "Ben");
                ben.Click(GameRun.Town + "Mehr");
                ben.WaitFor(Friends + "RequestCountLabel label=\"Requests: 1\"");

                amy.Click(GameRun.Town + "Mehr");
                // The search takes the other player's numeric role id typed as text.
                amy.Type(Friends + "SearchPlayerInput", ben.Role.Id.ToString());
                amy.Click(Friends + "Confirm");

                ben.WaitFor(Friends + "Tab2Container/Item(Clone)#2/Online/Name label=\"Amy\"");
                Assert.True(ben.Shows(Friends + "RequestCountLabel label=\"Requests: 2\""));
                ben.Click(Friends + "Tab2Container/Item(Clone)#2/AcceptBtn");

                ben.WaitFor(Friends + "Tab1Container/Item(Clone)#3/Online/Name label=\"Amy\"");
                Assert.True(ben.Shows(Friends + "RequestCountLabel label=\"Requests: 1\""));
                amy.WaitFor(Friends + "Tab1Container/Item(Clone)#3/Online/Name label=\"Ben\"");
                // 3/50 means Amy had two friends before Ben was added, against a limit of 50.
                Assert.True(amy.Shows(Friends + "FriendCountLabel label=\"Friends: 3/50\""));
                // The link is checked on both roles, so accepting must update the asker as well as
                // the one who accepts.
                Assert.Contains(ben.Role.Id, amy.Role.Friends);
                Assert.Contains(amy.Role.Id, ben.Role.Friends);
            }
        }
    }

    [Fact]
    public void J37_DeleteAFriendClearTheRequestsAndMailAFriend()
    {
        // Cid starts with two friends, Torvald first and Brena second and offline. Deleting
        // Torvald leaves 1/50, and the friendship must be gone from both roles.
        using (GameRun run = new GameRun())
        {
            run.LoginAs("cid", "Cid");
            run.Click(GameRun.Town + "Mehr");
            run.WaitFor(Friends + "Tab1Container/Item(Clone)#2/Offline/Name label=\"Brena\"");
            Assert.True(run.Shows(Friends + "Tab1Container/Item(Clone)#2/Offline/Status label=\"Offline 2 days\""));

            run.Click(Friends + "Delete");
            // A path with no #n is the first clone. It is Torvald here, and after the delete Brena
            // moves up into it.
            Assert.True(run.Shows(Friends + "Tab1Container/Item(Clone)/Select toggle=off"));
            run.Click(Friends + "Tab1Container/Item(Clone)/Select");
            run.Click(Friends + "DeleteConfirm");
            run.WaitFor(Friends + "FriendCountLabel label=\"Friends: 1/50\"");
            Assert.True(run.Shows(Friends + "Tab1Container/Item(Clone)/Offline/Name label=\"Brena\""));
            Assert.False(run.Shows("label=\"Torvald\""));
            Assert.DoesNotContain(run.World.FindRole("Torvald").Id, run.Role.Friends);
            Assert.DoesNotContain(run.Role.Id, run.World.FindRole("Torvald").Friends);

            run.Click(Friends + "CleanUp");
            Assert.True(run.Shows(Friends + "RequestCountLabel label=\"Requests: 0\""));
            Assert.True(run.Shows(Friends + "NoRequestsTips"));
            Assert.Empty(run.Role.FriendRequests);

            // The mail button on a friend's row opens the write panel with that friend already
            // filled in as the recipient.
            run.Click(Friends + "Tab1Container/Item(Clone)/MailBtn");
            run.WaitFor(Write + "NameLable label=\"Brena\"");
            Assert.True(run.Shows(Write + "MailType label=\"To\""));
        }
    }

    [Fact]
    public void J38_SystemMailIsReadClaimedOneByOneAndAllAtOnceDeletedAndPaged()
    {
        // The name label runs the title and "30 days left" together with no space. Claiming the
        // first mail adds 200 honor and 5 of item 10087, and claiming all adds 5000 gold.
        using (GameRun run = new GameRun())
        {
            run.LoginAs("dot", "Dot");
            run.Click(GameRun.Town + "Bulletln");
            run.WaitFor(SystemList + "Mail3/NameLable label=\"Star stones30 days left\"");
            Assert.True(run.Shows(SystemList + "Mail0/NameLable label=\"Arena Reward30 days left\""));
            Assert.True(run.Shows(SystemList + "Mail0/ContentLable label=\"You ranked 12 in the arena. Here is your reward.\""));

            run.Click(SystemList + "Mail0");
            Assert.True(run.Shows(Mail + "sysMailDetail/Atts/Att0/Icon sprite=Honor"));
            Assert.True(run.Shows(Mail + "sysMailDetail/Atts/Att1/Count label=\"5\""));
            // Opening a mail shows its read marker at once, before anything is claimed.
            Assert.True(run.Shows(SystemList + "Mail0/read"));
            int honor = run.Role.Honor;
            int medals = run.Role.ItemCount(10087);
            run.Click(Mail + "sysMailDetail/GetBtn");
            // The list item's DeleteBtn appears only once the claim's reply has come back, so the
            // role can be checked after this wait.
            run.WaitFor(SystemList + "Mail0/DeleteBtn");
            Assert.True(run.Shows(Mail + "sysMailDetail/Atts/Att0/Tag"));
            Assert.Equal(honor + 200, run.Role.Honor);
            Assert.Equal(medals + 5, run.Role.ItemCount(10087));

            run.Click(Mail + "sysMailDetail/DeleteBtn");
            Assert.False(run.Shows(Mail + "sysMailDetail"));
            Assert.False(run.Shows(SystemList + "Mail0"));
            Assert.True(run.Shows(SystemList + "Mail1/NameLable label=\"Elite tickets30 days left\""));
            // Nine mails are left after deleting the first one.
            Assert.Equal(9, run.Role.SystemMails.Count);

            long gold = run.Role.Gold;
            run.Click(Mail + "SystemMailListPanel/GetAllBtn");
            run.WaitFor(SystemList + "Mail2/DeleteBtn");
            // Every mail that has attachments must reach status 2 after claiming all, including
            // ones claimed before.
            Assert.All(run.Role.SystemMails.Where(m => m.attachments.Count > 0), m => Assert.Equal(2, m.status));
            Assert.Equal(gold + 5000, run.Role.Gold);

            // The delete left fewer than nine mails, so the next page came; it shows on reopening.
            run.Click(Mail + "CloseBtn");
            run.Click(GameRun.Bar + "MainTownBtn");
            run.Click(GameRun.Town + "Bulletln");
            run.WaitFor(SystemList + "Mail3/NameLable label=\"Server notice30 days left\"");
        }
    }

    [Fact]
    public void J38_AClaimTheServerRefusesCanBeTriedAgain()
    {
        // Removing the first mail on the server makes the claim fail. Reopening must still offer
        // GetBtn with no claimed Tag, so a refused claim is not marked as done on the client.
        using (GameRun run = new GameRun())
        {
            run.LoginAs("eve", "Eve");
            run.Click(GameRun.Town + "Bulletln");
            run.WaitFor(SystemList + "Mail0/NameLable label=\"Arena Reward30 days left\"");
            run.InWorld(() => run.Role.SystemMails.RemoveAt(0));

            run.Click(SystemList + "Mail0");
            run.Click(Mail + "sysMailDetail/GetBtn");
            run.WaitFor("This mail has nothing to claim!");
            run.Click(Mail + "sysMailDetail/CloseBtn");
            run.Click(SystemList + "Mail0");
            Assert.True(run.Shows(Mail + "sysMailDetail/GetBtn"));
            Assert.False(run.Shows(Mail + "sysMailDetail/Atts/Att0/Tag"));
        }
    }

    [Fact]
    public void J39_APersonalMailToAFriendIsReadAndDeletedByTheFriend()
    {
        using (GameRun amy = new GameRun())
        {
            // Both roles are made and linked as friends before either logs in, so Ben is already
            // in Amy's friend picker.
            Role amyRole = amy.AddRole("amy", "Amy");
            Role benRole = amy.AddRole("ben", "Ben");
            amy.InWorld(() => GameServer.Friends.Link(amyRole, benRole));
            amy.LoginAs("amy", "Amy");
            using (GameRun ben = amy.Another())
            {
                ben.LoginAs("ben", "Ben");

                amy.Click(GameRun.Town + "Bulletln");
                amy.Click(Mail + "PersonalMailPanel/WriteMailBtn");
                Assert.True(amy.Shows(Write + "NameLable label=\"Choose a friend\""));
                amy.Click(Write + "ChoseFriend");
                // Ben is the fourth row in Amy's picker, after the friends her role starts with.
                Assert.True(amy.Shows(Write + "FriendPanel/scroll/grid/prefab(Clone)#4/Off/Name_off label=\"Ben\""));
                amy.Click(Write + "FriendPanel/scroll/grid/prefab(Clone)#4/CheckBox");
                amy.Click(Write + "FriendPanel/DeterminBtn");
                Assert.True(amy.Shows(Write + "NameLable label=\"Ben\""));
                amy.Type(Write + "Content", "See you in the arena!");
                amy.Click(Write + "SendBtn");
                Assert.False(amy.Shows(Write));
                Assert.Contains("Mail sent", amy.Line(GameRun.Tip));
                // The new mail is first in Ben's list, matching the Mail0 row he sees.
                Assert.Equal("Amy", benRole.PersonalMails[0].fromName);

                ben.Click(GameRun.Town + "Bulletln");
                ben.WaitFor(PersonalList + "Mail0/NameLable label=\"Amy\"");
                // Ben's box holds three mails, Amy's among them. After Amy's is deleted, the one
                // from Brena is still listed.
                Assert.True(ben.Shows(Mail + "PersonalMailPanel/CountLabel label=\"3/50\""));
                ben.Click(PersonalList + "Mail0");
                Assert.True(ben.Shows(Mail + "perMailDetail/content label=\"See you in the arena!\""));
                // Opening a personal mail sets its status to 1.
                Assert.Equal(1, benRole.PersonalMails[0].status);
                ben.Click(Mail + "perMailDetail/DeleteBtn");
                Assert.False(ben.Shows(Mail + "perMailDetail"));
                Assert.False(ben.Shows("NameLable label=\"Amy\""));
                Assert.True(ben.Shows("NameLable label=\"Brena\""));
                Assert.DoesNotContain(benRole.PersonalMails, m => m.fromName == "Amy");
            }
        }
    }

    [Fact]
    public void J39_AMailWithNoRecipientOrNoTextIsRefused()
    {
        using (GameRun run = new GameRun())
        {
            // Eve is refused twice: first with no recipient, then with Torvald chosen but no text.
            // Each time the panel stays open and the server stores nothing.
            run.LoginAs("eve", "Eve");
            run.Click(GameRun.Town + "Bulletln");
            run.Click(Mail + "PersonalMailPanel/WriteMailBtn");

            run.Click(Write + "SendBtn");
            Assert.Contains("Choose a recipient first", run.Line(GameRun.Tip));
            Assert.True(run.Shows(Write + "SendBtn"));

            // Confirming with no friend checked closes the list and leaves the recipient unchosen.
            run.Click(Write + "ChoseFriend");
            // The second row in Eve's picker is Torvald, offline, as the recipient label later
            // shows.
            Assert.True(run.Shows(Write + "FriendPanel/scroll/grid/prefab(Clone)#2/Off/status_off label=\"Offline 2 days\""));
            run.Click(Write + "FriendPanel/DeterminBtn");
            Assert.False(run.Shows(Write + "FriendPanel"));
            Assert.True(run.Shows(Write + "NameLable label=\"Choose a friend\""));

            run.Click(Write + "ChoseFriend");
            run.Click(Write + "FriendPanel/scroll/grid/prefab(Clone)#2/CheckBox");
            run.Click(Write + "FriendPanel/DeterminBtn");
            run.Click(Write + "SendBtn");
            Assert.Contains("Write a message first", run.Line(GameRun.Tip));
            Assert.True(run.Shows(Write + "NameLable label=\"Torvald\""));
            Assert.DoesNotContain(run.World.FindRole("Torvald").PersonalMails, m => m.fromName == "Eve");
        }
    }
}
