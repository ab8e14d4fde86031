/*
 * Drives the framework pieces the game screens rely on, from the event bus to window opening and
 * clicks, plus the reply handler that updates diamonds. ProbeWindow records the last clicked
 * button, so the window test can show that a click on its layout reaches the window's handler. The
 * event test unregisters what it added so later tests in the process see no leftover handlers.
 */
using LanveTo;
using UnityEngine;
using Xunit;

/// <summary>
/// A test-only window (layout: Resources/UI/ProbeWindow.prefab) that keeps the last button the
/// window was told about.
/// </summary>
public class ProbeWindow : WindowBase
{
    /// <summary>
    /// Holds the name of the last GameObject passed to buttonEventBase, or null before any click.
    /// </summary>
    public string clicked;

    public override void buttonEventBase(GameObject go)
    {
        clicked = go.name;
    }
}

public class CoreTests : SceneTest
{
    [Fact]
    public void EventReachesRegisteredHandlerAndNotUnregisteredOne()
    {
        object[] kept = null;
        bool removedCalled = false;
        EventManager.EventHandler keep = delegate(object[] args) { kept = args; };
        EventManager.EventHandler remove = delegate(object[] args) { removedCalled = true; };
        EventManager.Instance.RegisterEvent(EventManager.EventType.UpdateRanking, keep);
        EventManager.Instance.RegisterEvent(EventManager.EventType.UpdateRanking, remove);
        // Removing one handler must leave the other registered for the same event type.
        EventManager.Instance.UnRegisterEvent(EventManager.EventType.UpdateRanking, remove);

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateRanking, 7, "a");
        // Unregistered after the trigger so this handler does not outlive the test.
        EventManager.Instance.UnRegisterEvent(EventManager.EventType.UpdateRanking, keep);

        Assert.Equal(new object[] { 7, "a" }, kept);
        Assert.False(removedCalled);
    }

    [Fact]
    public void OpenedWindowsButtonClickReachesButtonEventBaseUntilRemoved()
    {
        UIManager.Instance.openWindow<ProbeWindow>();
        // Opening is not immediate, so Pump keeps running until the window can be found.
        Assert.True(Pump(() => UIManager.Instance.getWindow<ProbeWindow>() != null));
        ProbeWindow win = UIManager.Instance.getWindow<ProbeWindow>();

        Assert.True(UICamera.Click(UICamera.Find("UIRoot/Camera/UIScaleRoot/ProbeWindow/Body/OkBtn")));
        Assert.Equal("OkBtn", win.clicked);

        UIManager.Instance.removeWindow(win);
        // The removed window is gone, and the manager no longer finds one.
        Assert.True(win == null);
        Assert.Null(UIManager.Instance.getWindow<ProbeWindow>());
    }

    [Fact]
    public void DiamondUpdateReplyShowsItsGainOnTheTipRow()
    {
        // Zeroed first so the check below can only pass through the reply's value.
        Singleton<GameData>.Instance.playerData.iDiamond = 0;
        _ = Singleton<PlayerLogic>.Instance; // its constructor registers the reply handlers
        ByteArray reply = new ByteArray();
        // The reply carries the new total, 2050, and then the gain, 50; the handler stores the
        // first and shows the second as a tip.
        reply.WriteInt(2050);
        reply.WriteInt(50);

        Singleton<MessageDispatcher>.Instance.ProcessMsg(ProtoID.W2C_DIAMOND_UPDATE, new ByteArray(reply.ToArray()));

        Assert.Equal(2050, Singleton<GameData>.Instance.playerData.iDiamond);
        Assert.Contains("Diamond +50", TipText);
    }
}
