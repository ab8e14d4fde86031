/*
 * Opens, tracks and removes NGUI windows that live as named children of one scale root, loading
 * each window's prefab by its class name. init must finish its asynchronous root load before any
 * lookup, because every name-based method searches UIScaleRoot. Opening goes through one private
 * openWindow, which skips windows already present, caches the prefab and passes the new object to
 * OnWindowLoaded. That method names the object after its type and files it either in dialogWins or
 * on windowStack, replacing the current non-main window. OnBackPressed and the remove methods then
 * pop or destroy entries from those same lists.
 */
using System;
using System.Collections.Generic;
using R2;
using OBRANOR.Config;
using UnityEngine;

public class UIManager : Singleton<UIManager>
{
    private struct maskRect
    {
        public Transform body;

        public UISprite top;

        public UISprite left;

        public UISprite right;

        public UISprite bottom;
    }

    /// <summary>
    /// Member names must equal window object names for getWindowByID to find anything, since loaded
    /// windows are named after their class.
    /// </summary>
    public enum WindowID
    {
        AnyWindow,
        MainWindow,
        BattleWindow,
        EquipWindow,
        EquipChangeWindow,
        SkillWindow,
        PackWindow,
        SmeltWindow,
        TransformWindow,
        SoulHorcruxWindow,
        ArenaWindow,
        MainTownWindow,
        EquipDetailWindow,
        SoulActiveUpWindow,
        ChatWindow,
        EliteWindow,
        ActivityWindow,
        WorldShopWindow,
        AutoBattleWnd
    }

    public const int UILAYER = 8;

    public const int HIDELAYER = 10;

    private const float m_animSpeed = 1f;

    public float fScreenHW;

    public Camera gameCamera;

    /// <summary>
    /// Twelve entries, so valid indexes run from 0 to 11; several neighbouring entries repeat the
    /// same colour.
    /// </summary>
    public static Color32[] qualityColor = new Color32[12]
    {
        new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue),
        new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue),
        new Color32(36, 209, 0, byte.MaxValue),
        new Color32(59, 206, byte.MaxValue, byte.MaxValue),
        new Color32(143, 59, byte.MaxValue, byte.MaxValue),
        new Color32(byte.MaxValue, 53, 252, byte.MaxValue),
        new Color32(byte.MaxValue, 155, 0, byte.MaxValue),
        new Color32(248, 5, 0, byte.MaxValue),
        new Color32(248, 5, 0, byte.MaxValue),
        new Color32(166, 5, 0, byte.MaxValue),
        new Color32(166, 5, 0, byte.MaxValue),
        new Color32(166, 5, 0, byte.MaxValue)
    };

    private static UIManager m_instance;

    private maskRect m_maskRect;

    public UIRoot NGUIRoot;

    public GameObject RenderViewRoot;

    public float screenScaleX;

    public float screenScaleY;

    public GameObject UIScaleRoot;

    /// <summary>
    /// Holds non-dialog windows in open order, with the newest as the last entry; dialogs go to
    /// dialogWins instead.
    /// </summary>
    private List<WindowBase> windowStack;

    /// <summary>
    /// Set by OnWindowLoaded to the newest non-dialog window.
    /// </summary>
    private WindowBase windowCurrent;

    private List<WindowBase> dialogWins = new List<WindowBase>();

    /// <summary>
    /// Cleared at the start of every open request and set only when the requested window already
    /// exists under UIScaleRoot.
    /// </summary>
    public bool isNeedCheckGuide;

    public WindowBase CurrentWindow
    {
        get
        {
            return windowCurrent;
        }
    }

    /// <summary>
    /// Maps an id to the window to open and gates some ids behind GameLogic.ShowFuncEnableTip: when
    /// that returns true the case breaks and nothing opens. Ids with no case (AnyWindow,
    /// MainWindow, SoulHorcruxWindow, MainTownWindow, AutoBattleWnd) do nothing.
    /// </summary>
    public void OpenUIWindow(WindowID id)
    {
        switch (id)
        {
            case WindowID.BattleWindow:
                openWindow<BattleWindow>();
                break;
            case WindowID.EquipWindow:
                openWindow<EquipWindow>();
                break;
            case WindowID.EquipChangeWindow:
                openWindow<EquipChangeWindow>();
                break;
            case WindowID.SkillWindow:
                openWindow<SkillWindow>();
                break;
            case WindowID.PackWindow:
                openWindow<PackWindow>();
                break;
            case WindowID.SmeltWindow:
                if (GameLogic.ShowFuncEnableTip(1040))
                {
                    break;
                }

                Singleton<UIManager>.Instance.openDialogWindow<SmeltWindow>();
                break;
            case WindowID.TransformWindow:
                if (GameLogic.ShowFuncEnableTip(1030))
                {
                    break;
                }

                openWindow<TransformWindow>();
                break;
            case WindowID.ArenaWindow:
                {
                    if (GameLogic.ShowFuncEnableTip(1010))
                    {
                        break;
                    }

                    // The same id is read from the R2CfgFuncEnable table; if the current map id is
                    // below its mapId, a hint box is shown instead of the window.
                    R2CfgFuncEnable r2CfgFuncEnable = R2ConfigBase<int, R2CfgFuncEnable>.dataMap.Get(1010);
                    if (Singleton<GameData>.Instance.mapdata.CurMapID < r2CfgFuncEnable.mapId)
                    {
                        Singleton<MsgBoxMgr>.Instance.ShowHintBox("Tips", LanguageRead.TextById("funcDisTip1010"), delegate { });
                    }
                    else if (Singleton<GameData>.Instance.arenaInfoData.enemys.Count > 0)
                    {
                        Singleton<UIManager>.Instance.openWindow<ArenaWindow>();
                    }
                    else
                    {
                        // With no cached enemies the arena request is sent first, but the window
                        // opens straight away without waiting for a reply.
                        Singleton<ArenaLogic>.Instance.SendArenaInfo();
                        Singleton<UIManager>.Instance.openWindow<ArenaWindow>();
                    }

                    break;
                }
            case WindowID.EquipDetailWindow:
                openWindow<EquipDetailWindow>();
                break;
            case WindowID.SoulActiveUpWindow:
                openWindow<SoulActiveUpWindow>();
                break;
            case WindowID.ChatWindow:
                // The chat tab is set in the load callback, which runs only when BattleWindow is
                // newly created. If the window already exists, openWindow returns early and the
                // tab stays as it was.
                openWindow<BattleWindow>(delegate(BattleWindow c)
                {
                    c.SetDefultTab(BattleTabType.chat);
                });
                break;
            case WindowID.EliteWindow:
                {
                    if (GameLogic.ShowFuncEnableTip(2004))
                    {
                        break;
                    }

                    R2CfgFuncEnable r2CfgFuncEnable = R2ConfigBase<int, R2CfgFuncEnable>.dataMap.Get(2004);
                    if (Singleton<GameData>.Instance.mapdata.CurMapID < r2CfgFuncEnable.mapId)
                    {
                        Singleton<MsgBoxMgr>.Instance.ShowHintBox("Tips", LanguageRead.TextById("Backpack1034"), delegate { });
                        break;
                    }

                    openWindow<BattleWindow>(delegate(BattleWindow c)
                    {
                        c.DefulteElite();
                    });
                    break;
                }
            case WindowID.ActivityWindow:
                if (GameLogic.ShowFuncEnableTip(1110))
                {
                    break;
                }

                // The activity request is sent before the window is loaded, in the same order as
                // the arena case.
                Singleton<ActivityLogic>.Instance.SendActivity();
                Singleton<UIManager>.Instance.openDialogWindow<ActivityWindow>();
                break;
            case WindowID.WorldShopWindow:
                if (GameLogic.ShowFuncEnableTip(1060))
                {
                    break;
                }

                Singleton<UIManager>.Instance.openWindow<WorldShopWindow>();
                break;
        }
    }

    /// <summary>
    /// Uses Destroy, which is deferred to the end of the frame, and leaves windowStack and
    /// dialogWins untouched, unlike removeWindow.
    /// </summary>
    public void destoryWindowByName(string winName)
    {
        Transform transform = UIScaleRoot.transform.FindChild(winName);
        if (transform != null)
        {
            UnityEngine.Object.Destroy(transform.gameObject);
        }
    }

    public List<string> getAllWindowResName()
    {
        return new List<string>();
    }

    public static float getAnimSpeed()
    {
        return 0.01f;
    }

    /// <summary>
    /// Returns zero until init's callback has assigned gameCamera. Otherwise it converts the mouse
    /// position at depth 0 through that camera and drops z.
    /// </summary>
    public static Vector2 getMousePosition()
    {
        if (Singleton<UIManager>.Instance.gameCamera == null)
        {
            return Vector2.zero;
        }

        Vector3 vector = Singleton<UIManager>.Instance.gameCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
        return new Vector2(vector.x, vector.y);
    }

    /// <summary>
    /// Works because OnWindowLoaded names each window after its class, so the type name is the
    /// child name to look for. Only direct children of UIScaleRoot are searched.
    /// </summary>
    public T getWindow<T>() where T : UnityEngine.Component
    {
        Transform transform = UIScaleRoot.transform.FindChild(typeof(T).Name);
        if (transform != null)
        {
            return transform.GetComponent<T>();
        }

        return null;
    }

    public T getWindow<T>(string name) where T : UnityEngine.Component
    {
        Transform transform = UIScaleRoot.transform.FindChild(name);
        if (transform != null)
        {
            return transform.GetComponent<T>();
        }

        return null;
    }

    /// <summary>
    /// Counts only windowStack entries, so dialogs are not included; the match is on the exact
    /// runtime type name.
    /// </summary>
    public int getWindowCount(string name)
    {
        int num = 0;
        foreach (WindowBase window in windowStack)
        {
            if (window.GetType().Name == name)
            {
                num++;
            }
        }

        return num;
    }

    public Transform getWindowByName(string winName)
    {
        return UIScaleRoot.transform.FindChild(winName);
    }

    /// <summary>
    /// Example: WindowID.PackWindow becomes "PackWindow" and matches a loaded PackWindow object;
    /// the result is null when no such child exists.
    /// </summary>
    public Transform getWindowByID(WindowID id)
    {
        Transform result = null;
        string name = id.ToString();
        Transform windowByName = getWindowByName(name);
        if (windowByName != null)
        {
            result = windowByName;
        }

        return result;
    }

    public bool hasWndowByName(string winName)
    {
        return UIScaleRoot.transform.FindChild(winName) != null;
    }

    /// <summary>
    /// The stack list is created at once, but the root prefab loads asynchronously, so UIScaleRoot,
    /// NGUIRoot and gameCamera stay unset until the callback runs. LoginWindow is opened only after
    /// UIScaleRoot has been found, because openWindow searches it.
    /// </summary>
    public void init()
    {
        windowStack = new List<WindowBase>();
        Singleton<AssetCacheMgr>.Instance.CacheAssets(new string[1] { "UI/UIRoot.prefab" }, delegate(bool success)
        {
            GameObject instance = Singleton<AssetCacheMgr>.Instance.GetInstance<GameObject>("UI/UIRoot.prefab");
            instance.name = "UIRoot";
            // Keeps the UI root alive across scene loads.
            UnityEngine.Object.DontDestroyOnLoad(instance);
            NGUIRoot = instance.GetComponent<UIRoot>();
            UIScaleRoot = UnityEngine.GameObject.Find("UIRoot/Camera/UIScaleRoot");
            gameCamera = instance.GetComponentInChildren<Camera>();
            openWindow<LoginWindow>();
            Singleton<AssetCacheMgr>.Instance.LoadInstance<GameObject>("Prefabs/BattleLogic.prefab", delegate(GameObject battle)
            {
                battle.transform.parent = instance.transform;
                battle.transform.localScale = Vector3.one;
                battle.transform.localPosition = new Vector3(2000f, 0f, 0f);
            });
        });
    }

    public void initNewPlayerGuideLayer()
    {
    }

    /// <summary>
    /// Compares exact types, so a subclass of T does not count; only non-dialog windows on
    /// windowStack are checked.
    /// </summary>
    public bool IsWindowExits<T>() where T : WindowBase
    {
        foreach (WindowBase window in windowStack)
        {
            if (window.GetType() == typeof(T))
            {
                return true;
            }
        }
        return false;
    }

    public bool isWindowShowByName(string winName)
    {
        Transform transform = UIScaleRoot.transform.FindChild(winName);
        // activeInHierarchy is false when the window or any of its parents is inactive.
        return transform != null && transform.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Flips the y axis from a bottom-left origin to a top-left origin, also subtracting the height
    /// so the rect's top edge maps correctly. Example: screen height 1000, y 100 and height 50 give
    /// y 850.
    /// </summary>
    public static Rect leftDownToleftUp_point(Rect orgPoint)
    {
        return new Rect(orgPoint.x, (float)Screen.height - orgPoint.y - orgPoint.height, orgPoint.width, orgPoint.height);
    }

    public static Vector2 leftDownToleftUp_point(Vector2 orgPoint)
    {
        return new Vector2(orgPoint.x, (float)Screen.height - orgPoint.y);
    }

    public static Vector3 objToUIscaleRootPosition(Transform a)
    {
        if (Singleton<UIManager>.Instance.UIScaleRoot == null)
        {
            return Vector3.zero;
        }

        // Converts the transform's world position into UIScaleRoot's local space, returning zero
        // before init has found the root.
        return Singleton<UIManager>.Instance.UIScaleRoot.transform.worldToLocalMatrix.MultiplyPoint3x4(a.position);
    }

    /// <summary>
    /// windowStack must hold at least one entry, or the first RemoveAt throws. The top entry is
    /// dropped, then entries whose IsDestoryed is true are popped until a live one is found and
    /// restored. If nothing remains after the first removal, winBase stays null and the main window
    /// opens.
    /// </summary>
    public void OnBackPressed()
    {
        windowStack.RemoveAt(windowStack.Count - 1);
        WindowBase winBase = null;
        while (windowStack.Count > 0)
        {
            winBase = windowStack[windowStack.Count - 1];
            if (!winBase.IsDestoryed)
            {
                break;
            }

            windowStack.RemoveAt(windowStack.Count - 1);
        }

        if (winBase != null)
        {
            winBase.restoreWindow();
        }
        else
        {
            openMainWindow();
        }
    }

    public void ShowWindow(string windowName)
    {
        Transform transform = UIScaleRoot.transform.FindChild(windowName);
        if (transform != null)
        {
            transform.gameObject.SetActive(true);
        }
    }

    public void HideWindow(string windowName)
    {
        Transform transform = UIScaleRoot.transform.FindChild(windowName);
        if (transform != null)
        {
            transform.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Empties the stack list and destroys only MainWindow; other window objects stay under
    /// UIScaleRoot.
    /// </summary>
    public void clearWindows()
    {
        windowStack.Clear();
        removeWindowByName("MainWindow");
    }

    /// <summary>
    /// Removes at most one dialog: the first whose name is none of the id's name, GuideWindow or
    /// MainWindow. AnyWindow removes nothing.
    /// </summary>
    public void clearOtherDialoagWindow(WindowID winID)
    {
        if (winID == WindowID.AnyWindow)
        {
            return;
        }

        string text = winID.ToString();
        foreach (WindowBase dialogWin in dialogWins)
        {
            if (dialogWin.name != text && dialogWin.name != "GuideWindow" && dialogWin.name != "MainWindow")
            {
                removeWindowByName(dialogWin.name);
                // The break is required, because removeWindow takes the entry out of dialogWins
                // and continuing the foreach over a changed list would throw.
                break;
            }
        }
    }

    public void OnNetResume()
    {
    }

    /// <summary>
    /// A null object is ignored, as happens when prefab creation threw. Renaming the object to its
    /// type name is what makes every name lookup and the duplicate check in openWindow work.
    /// </summary>
    private void OnWindowLoaded<T>(GameObject go, CallBack<T> onWindowAwake) where T : WindowBase
    {
        if (!(go != null))
        {
            return;
        }

        go.name = typeof(T).Name;
        WindowBase windowBase = go.GetComponent<T>();
        windowBase.transform.position = Vector3.zero;
        windowBase.OnWindowOpened();
        // Dialogs join dialogWins and leave windowCurrent alone. A non-dialog window destroys the
        // previous current window unless that one is MainWindow, then becomes the stack top and
        // the current window.
        if (windowBase.isDialogWindow)
        {
            dialogWins.Add(windowBase);
        }
        else
        {
            if (windowCurrent != null && windowCurrent.GetType().Name != "MainWindow")
            {
                removeWindow(windowCurrent);
            }

            windowStack.Add(windowBase);
            windowCurrent = windowBase;
        }

        if (onWindowAwake != null)
        {
            // Cast through object because windowBase is typed WindowBase while the callback
            // expects T.
            onWindowAwake((T)(object)windowBase);
        }
    }

    public void openDialogWindow<T>() where T : WindowBase
    {
        openDialogWindow<T>(null);
    }

    public void openDialogWindow<T>(CallBack<T> onWindowAwake) where T : WindowBase
    {
        openWindow(onWindowAwake, isDialog: true, closeOld: false, hideOld: true);
    }

    public void openMainWindow()
    {
        openWindow<MainWindow>();
    }

    private void openTipsWindow<T>(CallBack<T> onWindowAwake) where T : WindowBase
    {
        openWindow(onWindowAwake, isDialog: true, closeOld: false, hideOld: false);
    }

    public void openWindow<T>() where T : WindowBase
    {
        openWindow<T>(null);
    }

    public void openWindow<T>(CallBack<T> onWindowAwake) where T : WindowBase
    {
        openWindow(onWindowAwake, isDialog: false, closeOld: false, hideOld: true);
    }

    public void openWindow<T>(CallBack<T> onWindowAwake, bool hideOld) where T : WindowBase
    {
        openWindow(onWindowAwake, isDialog: false, closeOld: false, hideOld: hideOld);
    }

    /// <summary>
    /// MainWindow, or any window already present, returns before loading, so the callback is not
    /// called for it. The prefab path is "UI/" plus the class name.
    /// </summary>
    private void openWindow<T>(CallBack<T> onWindowAwake, bool isDialog, bool closeOld, bool hideOld) where T : WindowBase
    {
        isNeedCheckGuide = false;
        Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!    openWindow:" + typeof(T).Name + "!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        if (typeof(T) == typeof(MainWindow))
        {
            MainWindow window = Singleton<UIManager>.Instance.getWindow<MainWindow>();
            if (window != null)
            {
                return;
            }
        }

        if (getWindowByName(typeof(T).Name) != null)
        {
            isNeedCheckGuide = true;
            return;
        }

        // Lets the main window update its selection for the window being opened, before the load
        // finishes.
        MainWindow window2 = Singleton<UIManager>.Instance.getWindow<MainWindow>();
        if (window2 != null)
        {
            window2.UpdateSelectPos(typeof(T).Name);
        }

        string prefabName = "UI/" + typeof(T).Name + ".prefab";
        Singleton<AssetCacheMgr>.Instance.CacheAsset(prefabName, delegate(bool success)
        {
            // Checked again inside the asynchronous callback, because another request for the same
            // window may have created it while the asset was caching.
            if (getWindowByName(typeof(T).Name) == null)
            {
                GameObject go = null;
                try
                {
                    go = MonoBase.CreateNGUIObj(prefabName);
                }
                catch (Exception ex)
                {
                    TipsManager.Instance.ShowTips(prefabName + " awake 处报错：" + ex.Message + ", " + ex.StackTrace);
                }
                finally
                {
                    // Runs in finally so OnWindowLoaded is reached even when creation threw; in
                    // that case it receives null and returns.
                    OnWindowLoaded(go, onWindowAwake);
                }
            }
        });
    }

    public void removeWindow(WindowBase win, UnityEngine.Events.UnityAction endAction = null)
    {
        // Unity's bool conversion is false for null and for already destroyed objects, so both are
        // skipped.
        if ((bool)win)
        {
            Debug.Log("****************************   Remove window:" + win.name + "  *************************");
            if (win.isDialogWindow)
            {
                dialogWins.Remove(win);
            }
            else
            {
                windowStack.Remove(win);
            }

            // DestroyImmediate removes the child at once, so a following open of the same type is
            // not blocked by the name check; endAction runs only after this.
            UnityEngine.Object.DestroyImmediate(win.gameObject);
            if (endAction != null)
            {
                endAction();
            }
        }
    }

    public void removeWindowByName(string winName, UnityEngine.Events.UnityAction endAction = null)
    {
        Transform transform = UIScaleRoot.transform.FindChild(winName);
        if (transform != null)
        {
            // Objects without a WindowBase component are left in place.
            WindowBase component = transform.gameObject.GetComponent<WindowBase>();
            if ((bool)component)
            {
                removeWindow(component, endAction);
            }
        }
    }

    private System.Collections.IEnumerator screenRote()
    {
        Screen.orientation = ScreenOrientation.Portrait;
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Fixes the UI width at 640 units on narrow screens and the height at 960 on wider ones.
    /// Example: 1080×1920 gives ratio 0.5625 and manualHeight 1137; 768×1024 gives 0.75 and
    /// manualHeight 960.
    /// </summary>
    public void setScreenDPI()
    {
        float num = (float) Screen.width /(float)Screen.height;
        NGUIRoot.manualHeight = ((!(num >= 0.666667f)) ? ((int)(640f / num)) : 960);

        screenScaleX = 1f;
        screenScaleY = 1f;
        fScreenHW = (float) Screen.width / (float) Screen.height;
    }

    public void switchWindow<T>() where T : WindowBase
    {
        switchWindow<T>(null);
    }

    /// <summary>
    /// Goes through the same path as openWindow; once the new window loads, OnWindowLoaded destroys
    /// the current non-main window.
    /// </summary>
    public void switchWindow<T>(CallBack<T> onWindowAwake) where T : WindowBase
    {
        openWindow(onWindowAwake, isDialog: false, closeOld: true, hideOld: true);
    }
}
