/*
 * Unit tests that feed hand-built server replies and frame updates straight into the client's
 * singletons, with no running game, and check the data they change. Reply hands a written
 * ByteArray to the message dispatcher as if it came from the server. Each test first sets the
 * shared singleton state it reads, since that state outlives a single test. Event handlers
 * registered for a test are removed before its assertions, so they do not fire during later tests.
 */
using System.Collections.Generic;
using LanveTo;
using OBRANOR.Config;
using UnityEngine;
using Xunit;

public class DataTests : SceneTest
{
    /// <summary>
    /// The flag makes MercLogic.Init run only on the first run of the slot test within the process.
    /// </summary>
    private static bool s_mercLogicReady;

    private static void Reply(short id, ByteArray body)
    {
        // The dispatcher gets a new ByteArray built from the written bytes, not the writer the
        // test filled.
        Singleton<MessageDispatcher>.Instance.ProcessMsg(id, new ByteArray(body.ToArray()));
    }

    [Fact]
    public void BossProgressReachingMaxTimeRaisesCompleteBossDelayOnce()
    {
        MapData map = Singleton<GameData>.Instance.mapdata;
        map.CurMapID = 1;
        // The stay is first set to 0, then to one second short of maxtime. The frames run 0.5 s,
        // which leaves it half a second short; 2 s, which passes maxtime; and 1 s with the bar
        // already full. The asserts need CompleteBossDelay raised once only, not before the bar
        // fills, and PassTime held at maxtime rather than past it.
        map.SetMaxStay(0);
        map.SetMaxStay((int)map.maxtime - 1);
        int progress = 0;
        int complete = 0;
        EventManager.EventHandler onProgress = delegate { progress++; };
        EventManager.EventHandler onComplete = delegate { complete++; };
        EventManager.Instance.RegisterEvent(EventManager.EventType.UpdateBossProgress, onProgress);
        EventManager.Instance.RegisterEvent(EventManager.EventType.CompleteBossDelay, onComplete);

        Player.Frame(0.5f);
        int completeBeforeFull = complete;
        Player.Frame(2f);
        Player.Frame(1f);
        EventManager.Instance.UnRegisterEvent(EventManager.EventType.UpdateBossProgress, onProgress);
        EventManager.Instance.UnRegisterEvent(EventManager.EventType.CompleteBossDelay, onComplete);

        Assert.Equal(0, completeBeforeFull);
        Assert.Equal(1, complete);
        Assert.True(progress > 0);
        Assert.Equal(map.maxtime, map.PassTime);
    }

    [Fact]
    public void SlotListReplyPutsEachMercenaryInItsCareerSlotLinkedBothWays()
    {
        if (!s_mercLogicReady)
        {
            Singleton<MercLogic>.Instance.Init();
            s_mercLogicReady = true;
        }
        // Mercenary 201 has career 2 and 101 has career 1; only 201 appears in the reply, so 101
        // must end up outside every slot.
        MercenaryInfo deployed = new MercenaryInfo { mercBase = new R2CfgMercenary { mercenaryID = 201, career = 2 } };
        MercenaryInfo resting = new MercenaryInfo { mercBase = new R2CfgMercenary { mercenaryID = 101, career = 1 } };
        MercenaryData.MercenaryInfoList = new List<MercenaryInfo> { deployed, resting };
        ByteArray reply = new ByteArray();
        // The reply holds one entry: mercenary 201 in the fighting state, with battle score 1234
        // and a single attribute, id 5 worth 50.
        reply.WriteShort(1);
        reply.WriteByte(2);
        reply.WriteShort(201);
        reply.WriteByte((byte)MercOpListenerType.FIGHTING);
        reply.WriteInt(1234);
        reply.WriteShort(1);
        new INFO_ATTR { attrId = 5, attrVal = 50 }.Write(reply);

        Reply(ProtoID.W2C_MERCENARY_SLOT_LIST, reply);

        List<MercenarySlotInfo> slots = MercenaryData.mercSlotInfoList;
        // Three slots come back although the reply named one mercenary. Slot 0 stays empty, and
        // 201 sits in slot 1, which becomes the current mercenary and is linked from the mercenary
        // back to the slot.
        Assert.Equal(3, slots.Count);
        Assert.Equal(0, slots[0].mercID);
        Assert.Same(slots[1], Singleton<GameData>.Instance.mercenaryData.CurMerc);
        Assert.Equal(1234, slots[1].btScore);
        Assert.Equal(50, slots[1].GetAttrValById(5));
        Assert.Same(deployed, slots[1].mercnaryInfo);
        Assert.True(deployed.inslot);
        Assert.Same(slots[1], deployed.mercenarySlotInfo);
        Assert.False(resting.inslot);
    }

    [Fact]
    public void NewComeNoticeAddsToTheUnreadCountsAndLightsTheMailTip()
    {
        _ = Singleton<MailLogic>.Instance; // its constructor registers the reply handlers
        MailData mail = Singleton<GameData>.Instance.mailData;
        mail.SysMailList.Clear();
        mail.PerMailList.Clear();
        // Counts start at 2 system and 0 personal and the notice carries 1 then 3. The asserts
        // show the values are added, 1 to personal and 3 to system, giving 1 and 5.
        mail.unreadSysMail = 2;
        mail.unreadperMail = 0;
        object[] tip = null;
        EventManager.EventHandler onTip = delegate(object[] args) { tip = args; };
        EventManager.Instance.RegisterEvent(EventManager.EventType.ShowFuncTips, onTip);
        ByteArray reply = new ByteArray();
        reply.WriteByte((byte)W2C_MAIL_NEWMAIL.Type.NEW_COME);
        reply.WriteInt(1);
        reply.WriteInt(3);

        Reply(ProtoID.W2C_MAIL_NEWMAIL, reply);
        EventManager.Instance.UnRegisterEvent(EventManager.EventType.ShowFuncTips, onTip);

        Assert.Equal(5, mail.unreadSysMail);
        Assert.Equal(1, mail.unreadperMail);
        Assert.Equal(new object[] { funcEnum.Mail, true }, tip);
    }

    [Fact]
    public void OtherMailNoticeSetsTheUnreadCounts()
    {
        _ = Singleton<MailLogic>.Instance;
        MailData mail = Singleton<GameData>.Instance.mailData;
        mail.unreadSysMail = 4;
        mail.unreadperMail = 2;
        ByteArray reply = new ByteArray();
        // With a type byte of 0 the counts replace the old ones: starting from 4 and 2, adding
        // would give 5 and 2, but the test expects 1 and 0.
        reply.WriteByte(0);
        reply.WriteInt(0);
        reply.WriteInt(1);

        Reply(ProtoID.W2C_MAIL_NEWMAIL, reply);

        Assert.Equal(1, mail.unreadSysMail);
        Assert.Equal(0, mail.unreadperMail);
    }
}
