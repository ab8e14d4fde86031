/*
 * Plays the chat panel, the battle settings and the audio through one or two logged-in clients.
 * The tests watch labels for messages and toggles, the role's saved fields for what reached the
 * server, and the run log and prefs file for sound and kept flags. The mute test runs two clients
 * one after the other on one temporary prefs file to show that the setting outlives a run.
 */
using System;
using System.IO;
using Xunit;

/// <summary>Jobs J16, J17 and J44: world chat, the battle settings, audio.</summary>
public class ChatTests
{
    const string Battle = BattleTests.Battle;
    const string Chat = Battle + "ChatPanel/";
    const string Lists = Chat + "ChatPlayerAndEqPanel/";
    const string Settings = Battle + "SettingPanel/";

    static void OpenBattle(GameRun run)
    {
        run.Click(GameRun.Bar + "BattleBtn");
        // The send button shows only once the chat panel is ready, so callers can type at once.
        run.WaitFor(Chat + "SendBtn");
    }

    [Fact]
    public void J16_ALinkedPieceSentReachesTheOtherPlayerWhoOpensItAndTheSender()
    {
        using (GameRun amy = new GameRun())
        {
            amy.LoginAs("amy", "Amy");
            OpenBattle(amy);
            // The second client is disposed at the end of its block, so the last steps below run
            // with Amy alone.
            using (GameRun ben = amy.Another())
            {
                ben.LoginAs("ben", "Ben");
                ben.Click(GameRun.Bar + "PackBtn");
                ben.WaitFor("Cover/IconBtn sprite=equip_21501");
                ben.ClickShowing("Cover/IconBtn sprite=equip_21501");
                ben.Click(BagTests.Detail + "BottomFrame/SendEquipBtn");
                // Sending the link fills the input with the piece's bracketed name; the message
                // text must keep it to carry the link.
                ben.WaitFor(Chat + "input input=\"[Legendary Sword]\"");
                ben.Type(Chat + "input", "[Legendary Sword] for sale");
                ben.Click(Chat + "SendBtn");

                // Both the chat color and the piece's own color wrap the linked name.
                amy.WaitFor("ValueLable label=\"[3E3A2D][ff35fc][Legendary Sword][-] for sale[-]\"");
                Assert.True(amy.Shows(Chat + "ScrollView/Wrap/0/NameLable label=\"Ben\""));
                ben.WaitFor("[Legendary Sword][-] for sale");
            }
            amy.Click(Chat + "DragPanel");
            // Ben's client is already closed here, yet the list is still expected to show Ben.
            amy.WaitFor(Lists + "playerList/Player/name label=\"Ben\"");
            amy.Click(Lists + "playerList/Player");
            amy.WaitFor(GameRun.Windows + "FriendEquipWindow/m_OPlayerName label=\"Ben\"");

            amy.Click(Lists + "equipTab");
            amy.WaitFor(Lists + "EquipList/Equip/equipIconSprite sprite=equip_21501");
            amy.Click(Lists + "EquipList/Equip");
            amy.WaitFor(BagTests.Detail + "TopFrame/NameBg/Name label=\"[ae4502]Legendary Sword\"");
        }
    }

    [Fact]
    public void J16_AnEmptyMessageSendsNothingThenEveryMessageShows()
    {
        using (GameRun run = new GameRun())
        {
            run.LoginAs("cal", "Cal");
            OpenBattle(run);
            run.Click(Chat + "SendBtn");
            Assert.Contains("Type a message first", run.Line(GameRun.Tip));
            run.Send("wait 1");
            // After a second's wait that log line must be absent, and no row is added, so the
            // empty send went nowhere.
            Assert.DoesNotContain("[TIME] 4065", run.LogText());
            Assert.False(run.Shows(Chat + "ScrollView/Wrap/0"));

            // The list holds four rows: the fifth message reuses one.
            for (int i = 1; i <= 5; i++)
            {
                run.Type(Chat + "input", "line " + i);
                run.Click(Chat + "SendBtn");
                // Each message must show, including the fifth after the four rows are in use.
                run.WaitFor("ValueLable label=\"[3E3A2D]line " + i + "[-]\"");
            }
        }
    }

    [Fact]
    public void J17_TheAutoSellTogglesReachTheServerAndMuteIsKeptAcrossRuns()
    {
        // A unique temp file lets the two runs below share settings without touching any other
        // test's prefs.
        string prefs = Path.Combine(Path.GetTempPath(), "chat-" + Guid.NewGuid().ToString("N") + ".prefs");
        try
        {
            using (GameRun run = new GameRun("--prefs", prefs))
            {
                run.LoginAs("dee", "Dee");
                OpenBattle(run);
                Assert.True(run.Shows(Settings + "white toggle=on"));
                Assert.True(run.Shows(Settings + "green toggle=off"));
                Assert.True(run.Shows(Settings + "Exp label=\"14400/hour\""));
                run.Click(Settings + "green");
                Assert.Contains("Settings saved", run.Line(GameRun.Tip));
                run.Send("wait 0.5");
                // White was already on, and turning on green sets the second byte, giving 1, 1, 0,
                // 0.
                Assert.Equal(new byte[] { 1, 1, 0, 0 }, run.Role.AutoSell);
                // A new battle window shows the settings the stand-in sent back.
                run.Click(GameRun.Bar + "MainTownBtn");
                OpenBattle(run);
                Assert.True(run.Shows(Settings + "green toggle=on"));

                run.Click(Settings + "mute");
                Assert.True(run.Shows(Settings + "mute toggle=on"));
                run.Click(GameRun.Bar + "MainTownBtn");
                // The mute applies at once: the next click sound is logged as muted.
                Assert.Contains("AudioSource: play one shot audio_1 (muted)", run.LogText());
            }
            using (GameRun run = new GameRun("--prefs", prefs))
            {
                run.LoginAs("eve", "Eve");
                // The second run, with another account, reads mute from the shared prefs file and
                // plays the town music muted from login.
                Assert.Contains("AudioSource: play one shot music_1001 (muted)", run.LogText());
                OpenBattle(run);
                Assert.True(run.Shows(Settings + "mute toggle=on"));
            }
        }
        finally
        {
            // Deleted even when an assert fails.
            File.Delete(prefs);
        }
    }

    [Fact]
    public void J44_TheTownAndMapMusicAndTheClickSoundPlayAndTheFlagsAreKept()
    {
        using (GameRun run = new GameRun())
        {
            run.LoginAs("fay", "Fay");
            // The trailing newline rules out a "(muted)" suffix on the line.
            Assert.Contains("AudioSource: play one shot music_1001\n", run.LogText());
            OpenBattle(run);
            string log = run.LogText();
            Assert.Contains("AudioSource: play one shot audio_1\n", log);
            // The stop is looked for only after the town music line, so the town music stopped
            // before the map music began.
            Assert.Contains("AudioSource: stop", log.Substring(log.IndexOf("music_1001")));
            Assert.Contains("AudioSource: play one shot music_2001\n", log);
            string[] flags = File.ReadAllLines(run.Prefs);
            // The prefs file stores one tab-separated entry per line; both sound flags are kept as
            // 1.
            Assert.Contains("i\tAudioManager_IsMusicOpen\t1", flags);
            Assert.Contains("i\tAudioManager_IsAudioOpen\t1", flags);
        }
    }
}
