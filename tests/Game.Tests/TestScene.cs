using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using LanveTo;
using UnityEngine;

/// <summary>
/// The scene that in-process tests start from: a fresh frame loop, a UI root (UI/TestUIRoot.prefab:
/// UIRoot/Camera/UIScaleRoot and the tip row UIRoot/Camera/Tips) handed to UIManager as its init
/// would, and a Resources loader behind AssetCacheMgr. Singletons live for the whole test process,
/// so each test sets the state it reads.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly GameObject uiRoot;

    protected SceneTest()
    {
        Player.Reset();
        uiRoot = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/TestUIRoot"));
        uiRoot.name = "UIRoot";
        UIManager ui = Singleton<UIManager>.Instance;
        ui.NGUIRoot = uiRoot.GetComponent<UIRoot>();
        ui.UIScaleRoot = uiRoot.transform.Find("Camera/UIScaleRoot").gameObject;
        // UIManager.init makes the window stack before it opens the first window.
        FieldInfo stack = typeof(UIManager).GetField("windowStack", BindingFlags.NonPublic | BindingFlags.Instance);
        if (stack.GetValue(ui) == null)
        {
            stack.SetValue(ui, new List<WindowBase>());
        }
        new GameObject("AssetLoader").AddComponent<ResourceAssetMgr>();
    }

    /// <summary>
    /// The text on the tip row (TipsManager shows the latest tip there).
    /// </summary>
    protected string TipText
    {
        get
        {
            Transform tips = uiRoot.transform.Find("Camera/Tips");
            return tips.gameObject.activeSelf ? tips.GetComponent<TipsItem>().msgLable.text : null;
        }
    }

    /// <summary>
    /// Runs the logic frame as GameManager does (Network.Update, then a frame) until done() or
    /// a few seconds of real time pass; returns done().
    /// </summary>
    protected static bool Pump(Func<bool> done)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (!done())
        {
            if (sw.Elapsed.TotalSeconds > 5)
            {
                return false;
            }
            Network.Instance.Update();
            Player.Frame(0.02f);
            Thread.Sleep(5);
        }
        return true;
    }

    public virtual void Dispose()
    {
        Network.Instance.Close();
        Player.Reset();
    }
}
