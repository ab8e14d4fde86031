/*
 * Drives the battle screen's HUD. OnStart turns on the battle camera, plays the map music and
 * subscribes to event-manager events for boss and rush progress, experience, countdown, battle
 * state, map change and plot dialogs, and doDestroy undoes those subscriptions. Progress and state
 * events all lead into UpdateBattleUIStatus, which reads BattleLogic's current status to enable
 * the rush, boss and skip controls. Four tab toggles share toggleIndex: a callback records its
 * tab, except that the first three tabs check a lock and, when locked, re-apply the last recorded
 * tab through ShowToggle. Plot dialogs come from a map config's dialog id list and are shown one
 * line at a time from pooled items, with at most four on screen, until the list runs out and
 * BattleLogic is told the dialogs ended.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using R2;
using OBRANOR.Config;
using R2.Util;
using UnityEngine;
using LanveTo;

public class BattleWindow: WindowBase
{
    private enum ButtonState { BattleMessage, Chat }
    private ButtonState buttonState;

    public BattleCountdown Countdown;

    public UILabel LevelLabel;
    public UISlider ExpProgress;
    public UISlider RushProgress;
    public UISlider BossProgress;
    public UIButton RushBtn;
    public UIButton BossBtn;
    public GameObject SkipBtn;

    public UILabel SceneName;

    public GameObject BattleMsgGO;
    public UILabel BattleMsg;

    public bool bInited = false;

    /// <summary>
    /// One flag per tab toggle, true until that toggle's first onChange. Each TabNCallback clears
    /// its flag and returns early, so the first change seen for a tab neither runs the lock check
    /// nor moves toggleIndex.
    /// </summary>
    private bool[] m_tabFirstSign = new bool[]{ true, true, true, true };

    public UIToggle[] Toggles;
    public GameObject[] TabShowGOs;

    public MapPanel mapPanel;

    /// <summary>
    /// Index of the last tab a callback accepted, starting at 0. ShowToggle re-selects it when a
    /// locked tab is clicked.
    /// </summary>
    private int toggleIndex;

    /// <summary>
    /// Registers each handler that doDestroy later unregisters and gives the two dialog item
    /// templates to the pool before any dialog can be shown. It then sets bInited, wires the tab
    /// toggles and starts this window's guide.
    /// </summary>
    public override void OnStart()
    {
        buttonState = ButtonState.BattleMessage;
        BattleLogic.Instance.BattleCamera.SetActive(true);
        BattleLogic.Instance.SceneMgr.PlayCurMapBGM();
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.CompleteBossDelay, OnBossComplete);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateBossProgress, UpdateBossProgress);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateRushProgress, UpdateRushProgress);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ExpChange, OnExpChange);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.Fighting_Boss_Countdown_Excute, OnCountdown);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.Fighting_Boss_Countdown_exit, OnCountdownExit);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ChangeBattleState, OnBattleStateChanged);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ChangeMap, OnMapChanged);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ShowDialog, ShowDialog);//将显示的参数放在第一个 如：par[0]

        Singleton<GameObjectPool>.Instance.RegisterTransform(DialogItem_Type1, null);
        Singleton<GameObjectPool>.Instance.RegisterTransform(DialogItem_Type2, null);

        bInited = true;
        InitCallBack();
        Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.BattleWindow);
    }
    /// <summary>
    /// Assumes Toggles holds at least four entries, with index i going to callback i+1.
    /// SetDefultTab indexes the same array by casting a BattleTabType.
    /// </summary>
    private void InitCallBack() {
        EventDelegate.Add(Toggles[0].onChange, Tab1Callback);
        EventDelegate.Add(Toggles[1].onChange, Tab2Callback);
        EventDelegate.Add(Toggles[2].onChange, Tab3Callback);
        EventDelegate.Add(Toggles[3].onChange, Tab4Callback);
    }

    public void ShowBattleMsg()
    {
        StartCoroutine(DelayShowBattleMsg());
    }

    /// <summary>
    /// Waits one frame before selecting the log tab.
    /// </summary>
    IEnumerator DelayShowBattleMsg()
    {
        yield return 1;
        SetDefultTab(BattleTabType.log);
    }

    /// <summary>
    /// Keep this list in step with OnStart: the same nine handlers are removed, and the pooled
    /// dialog items are dropped by name.
    /// </summary>
    public override void doDestroy()
    {
        BattleLogic.Instance.BattleCamera.SetActive(false);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.CompleteBossDelay, OnBossComplete);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateBossProgress, UpdateBossProgress);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateRushProgress, UpdateRushProgress);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.Fighting_Boss_Countdown_Excute, OnCountdown);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.Fighting_Boss_Countdown_exit, OnCountdownExit);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.ExpChange, OnExpChange);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.ChangeBattleState, OnBattleStateChanged);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.ChangeMap, OnMapChanged);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.ShowDialog, ShowDialog);
        Singleton<GameObjectPool>.Instance.RemoveGameObjectByName("DialogItem_Type1");
        Singleton<GameObjectPool>.Instance.RemoveGameObjectByName("DialogItem_Type2");
        bInited = false;
    }

    void OnCountdownExit(params object[] par)
    {
        Countdown.OnCountdownExit();
    }

    /// <summary>
    /// The event's first argument must be a boxed int, which is handed to Countdown.
    /// </summary>
    void OnCountdown(params object[] par)
    {
        Countdown.OnCountdown((int)par[0]);
    }

    /// <summary>
    /// A null or empty msg hides the hint object. UpdateBattleUIStatus passes null in every branch,
    /// so calls from there always hide it.
    /// </summary>
    void ShowBattleHint(string msg)
    {
        if (string.IsNullOrEmpty(msg))
        {
            BattleMsgGO.SetActive(false);
        }
        else
        {
            BattleMsgGO.SetActive(true);
            BattleMsg.text = msg;
        }
    }

    /// <summary>
    /// The enum value is used directly as the Toggles index, so the enum order must match the array
    /// order.
    /// </summary>
    public void SetDefultTab(BattleTabType tabtype)
    {
        Toggles[(int)tabtype].value = true;
    }

    /// <summary>
    /// Switches to the map tab before asking mapPanel for its elite view.
    /// </summary>
    public void DefulteElite()
    {
        SetDefultTab(BattleTabType.map);
        mapPanel.DefultShowElite();
    }

    /// <summary>
    /// Opens the chat tab and stores equip in chatData as the item to send. ChatMsgMgr reads it
    /// back through SendChatEquip when it starts.
    /// </summary>
    public void ShowChat(INFO_EQUIP equip)
    {
        SetDefultTab(BattleTabType.chat);
        Singleton<GameData>.Instance.chatData.SetSendEquip(equip);
    }

    /// <summary>
    /// Ignores its arguments and reads the current map from GameData. With no current map, the
    /// label keeps its old text.
    /// </summary>
    void OnMapChanged(params object[] par)
    {
        R2CfgMap map = Singleton<GameData>.Instance.mapdata.CurMap;
        if (map != null)
        {
            SceneName.text = LanguageRead.TextById(map.lanNameID);
        }
    }

    /// <summary>
    /// Refreshes experience, rush progress, button states and scene name on each enable, so the HUD
    /// matches current data without waiting for an event.
    /// </summary>
    protected override void DoEnable()
    {
        base.DoEnable();
        UpdateExp();
        UpdateRushProgress();
        UpdateBattleUIStatus();
        OnMapChanged();
    }

    void OnExpChange(params object[] par)
    {
        UpdateExp();
    }

    void UpdateExp()
    {
        LevelLabel.text = "Lv. " + Singleton<GameData>.Instance.playerData.iLv;
        // The bar is current exp divided by the current level's lvexp from the role exp table,
        // with the division done in double. For example, iExpr 250 at a level whose lvexp is 1000
        // gives 0.25. The level must have an entry in that table.
        ExpProgress.value = (float)(Singleton<GameData>.Instance.playerData.iExpr / (double)DictionaryExtend.Get(R2ConfigBase<int, R2CfgRoleExp>.dataMap, Singleton<GameData>.Instance.playerData.iLv).lvexp);
    }

    /// <summary>
    /// Refreshes the buttons first. If the event carries a status as a boxed int in its first
    /// argument and that status is Fight, any open guide window is closed.
    /// </summary>
    void OnBattleStateChanged(params object[] par)
    {
        UpdateBattleUIStatus();

        if (par.Count() > 0)
        {
            BattleStateStatus Status = (BattleStateStatus)(int)par[0];
            if (Status == BattleStateStatus.Fight)
            {
                GuideWindow window = Singleton<UIManager>.Instance.getWindow<GuideWindow>();
                if (window != null)
                {
                    window.EndGuideWindow();
                }
            }
        }
    }

    /// <summary>
    /// Forcing the bar to full lets the default branch of UpdateBattleUIStatus enable BossBtn.
    /// </summary>
    void OnBossComplete(params object[] par)
    {
        BossProgress.value = 1f;
        UpdateBattleUIStatus();
    }

    void UpdateBossProgress(params object[] par)
    {
        // Fraction of the boss timer passed, PassTime over maxtime. Outside Rush and Fight,
        // BossBtn is enabled only once this reaches 1.
        BossProgress.value = Singleton<GameData>.Instance.mapdata.PassTime / Singleton<GameData>.Instance.mapdata.maxtime;
        UpdateBattleUIStatus();
    }

    /// <summary>
    /// Rush and Fight both disable the two buttons and differ only in showing SkipBtn during Fight.
    /// Any other status enables RushBtn, and enables BossBtn only when BossProgress is at least 1.
    /// </summary>
    void UpdateBattleUIStatus()
    {
        BattleStateStatus status = BattleLogic.Instance.CurrentStatus;
        switch (status)
        {
            case BattleStateStatus.Rush:
                {
                    BossBtn.isEnabled = false;
                    RushBtn.isEnabled = false;
                    SkipBtn.SetActive(false);
                    ShowBattleHint(null);
                }
                break;
            case BattleStateStatus.Fight:
                {
                    BossBtn.isEnabled = false;
                    RushBtn.isEnabled = false;
                    SkipBtn.SetActive(true);
                    ShowBattleHint(null);
                }
                break;
            default:
                {
                    BossBtn.isEnabled = BossProgress.value >= 1f;
                    RushBtn.isEnabled = true;
                    SkipBtn.SetActive(false);
                    ShowBattleHint(null);
                }
                break;
        }
    }

    void UpdateRushProgress(params object[] par)
    {
        float progress;
        if (Singleton<GameData>.Instance.mapdata.RushCnt >= 3)
        {
            progress = 1f;
        }
        else
        {
            // Each completed rush fills a third of the bar, and RushPoint adds its share of 3000.
            // For example, RushCnt 1 with RushPoint 1500 gives 1/3 + 0.5, about 0.83. From three
            // rushes on, the bar is full.
            progress = (Singleton<GameData>.Instance.mapdata.RushCnt / 3f) + (Singleton<GameData>.Instance.mapdata.RushPoint / 3000f);
        }
        RushProgress.value = progress;
    }

    /// <summary>
    /// Dispatches by the clicked GameObject's name, so the scene objects must keep the names
    /// RushBtn, BossBtn, SkipBtn and Mask.
    /// </summary>
    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "RushBtn":
                // When ShowFuncEnableTip returns true, the click stops here and no rush is
                // requested.
                if (GameLogic.ShowFuncEnableTip(2006, false) == true) //突进附属于关卡系统
                    return;

                // With rushes left, a plain confirm sends ReqRush(0). Otherwise a paid rush is
                // offered.
                if (Singleton<GameData>.Instance.mapdata.RushCnt > 0)
                {
                    Singleton<MsgBoxMgr>.Instance.ShowConfirmBox2(LanguageRead.TextById("buchong1002"), LanguageRead.TextById("rush1002"), delegate(bool ok)
                    {
                        if (ok)
                        { 
                            BattleLogic.Instance.ReqRush(0);
                        }
                    });
                }
                else
                {
                    //钻石突进
                    R2CfgCounter counter = DictionaryExtend.Get(R2ConfigBase<int, R2CfgCounter>.dataMap, Singleton<GameData>.Instance.mapdata.RushBuy + 1);
                    // The counter table is keyed by rushes bought so far plus one, so after two
                    // purchases row 3 sets the diamond price. If there is no row for that count, a
                    // hint box is shown and no request is sent.
                    if (null != counter)
                    {
                        int diamond = counter.diamondRush;
                        Singleton<MsgBoxMgr>.Instance.ShowIconBox(LanguageRead.TextById("buchong1002"), LanguageRead.TextById("rush1001"), delegate(bool ok)
                       {
                           if (ok)
                           {
                               BattleLogic.Instance.ReqRush(1);
                           }
                       }, "Diamond_s", "X" + diamond);
                    }
                    else
                    {
                        Singleton<MsgBoxMgr>.Instance.ShowHintBox(LanguageRead.TextById("buchong1002"), LanguageRead.TextById("buchong1003"));
                    }
                }
                break;
            case "BossBtn":
                if (GameLogic.ShowFuncEnableTip(2007, false) == true) //boss附属于关卡系统
                    return;

                // Requests the boss fight, then switches to the log tab one frame later.
                BattleLogic.Instance.ReqBossFight();
                ShowBattleMsg();
                break;
            case "SkipBtn":
                // Moves BattleLogic straight to the auto-fight state. The button is shown only
                // while the status is Fight.
                BattleLogic.Instance.ChangeBattleState<BattleStateAutoFight>();
                break;
            case "Mask":
                // Acts on the newest dialog item: a finished one advances to the next line, and an
                // unfinished one is stopped through StopDialog.
                PlotDialogItem item = m_existDialogs[m_existDialogs.Count - 1];
                if (item.Finished)
                {
                    ShowNextDialog();
                }
                else
                {
                    item.StopDialog();
                }
                break;
        }
    }

    /// <summary>
    /// The first call is swallowed by its m_tabFirstSign flag. After that, a locked feature makes
    /// ShowToggle restore the previously accepted tab; otherwise this tab becomes toggleIndex.
    /// </summary>
    public void Tab1Callback() {
        if (m_tabFirstSign[0]) { m_tabFirstSign[0] = false; return; }
    
        if (GameLogic.ShowFuncEnableTip(2003, false) == true) {//锻造附属于背包系统
            ShowToggle();
            return;
        }
        toggleIndex = 0;
    }

    public void Tab2Callback() {
        if (m_tabFirstSign[1]) { m_tabFirstSign[1] = false; return; }

        if (GameLogic.ShowFuncEnableTip(2002, false) == true) {//英雄附属于关卡系统
            ShowToggle();
            return;
        }
        toggleIndex = 1;
    }

    public void Tab3Callback() {
        if (m_tabFirstSign[2]) { m_tabFirstSign[2] = false; return; }

        if (GameLogic.ShowFuncEnableTip(2005, false) == true) {//精英关卡附属于关卡系统
            ShowToggle();
            return;
        }
        toggleIndex = 2;
    }

    /// <summary>
    /// Has no lock check, so every call after the first is accepted.
    /// </summary>
    public void Tab4Callback() {
        if (m_tabFirstSign[3]) { m_tabFirstSign[3] = false; return; }

        toggleIndex = 3;
    }

    /// <summary>
    /// Sets every toggle and turns on only toggleIndex, which undoes a click on a locked tab.
    /// </summary>
    private void ShowToggle() {
        for (int i = 0; i < Toggles.Length; i++) {
            if (i == toggleIndex) {
                Toggles[i].value = true;
            } else {
                Toggles[i].value = false;
            }
        }
    }

    public Transform DialogItem_Type1;
    public Transform DialogItem_Type2;
    public GameObject Dialog;
    /// <summary>
    /// Position in m_dialogs of the next dialog id to show. ResetDialogs puts it back to 0.
    /// </summary>
    private int m_currentDialog = 0;
    private List<int> m_dialogs;
    /// <summary>
    /// Dialog items on screen, oldest first. The last entry is the one a Mask click acts on.
    /// </summary>
    private List<PlotDialogItem> m_existDialogs = new List<PlotDialogItem>();

    /// <summary>
    /// The first argument must be a boxed short map id, which is what ChatMsgMgr's dialog command
    /// sends. A map config with a dialog list opens the panel and shows its first line; anything
    /// else hides the panel.
    /// </summary>
    void ShowDialog(params object[] param)
    {
        if (param.Length > 0)
        {
            var tempCfg = DictionaryExtend.Get(R2ConfigBase<int, R2CfgMap>.dataMap, (short)param[0]);
            if (tempCfg != null && tempCfg.Dialogs != null )
            {
                Dialog.SetActive(true);
                ResetDialogs(tempCfg.Dialogs);
                ShowNextDialog();
            }
            else
            {
                Dialog.SetActive(false);
            }
        }
        else
        {
            Dialog.SetActive(false);
        }
    }

    /// <summary>
    /// Keeps a reference to the config's list and restarts at its first entry. Items already on
    /// screen stay in m_existDialogs.
    /// </summary>
    public void ResetDialogs(List<int> dialogs)
    {
        m_dialogs = dialogs;
        m_currentDialog = 0;
    }

    /// <summary>
    /// Reads the next id and advances the cursor before the lookup. An id with no dialog entry
    /// shows nothing, and the next call moves on to the following id. IsLeft 1 uses the Type2
    /// template; any other value uses Type1. Once the cursor is past the end, every item is hidden
    /// instead.
    /// </summary>
    public void ShowNextDialog()
    {
        if (m_dialogs == null) return;
        if (m_currentDialog >= m_dialogs.Count)
        {
            HideDialogs();
            return;
        }
        var dialog = DictionaryExtend.Get(R2ConfigBase<int, R2CfgDialog>.dataMap, m_dialogs[m_currentDialog++]);
        if (dialog == null) return;
        PlotDialogItem item;
        if (dialog.IsLeft == 1)
        {
            item = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("DialogItem_Type2").GetComponent<PlotDialogItem>();
        }
        else
        {
            item = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("DialogItem_Type1").GetComponent<PlotDialogItem>();
        }
        item.SetDialog(dialog);
        item.SetIndex(0);
        m_existDialogs.Add(item);
        // Recycles from the front until four remain, then renumbers the older items so that the
        // newest keeps 0. For example, adding a fifth item drops the oldest and leaves indices 3,
        // 2, 1, 0.
        while(m_existDialogs.Count > 4)
        {
            PlotDialogItem temp = m_existDialogs[0];
            Singleton<GameObjectPool>.Instance.RecycleGameObject(temp.gameObject);
            m_existDialogs.RemoveAt(0);
        }
        for (int i = 0; i < m_existDialogs.Count - 1; i++)
        {
            PlotDialogItem temp = m_existDialogs[i];
            temp.SetIndex(m_existDialogs.Count - 1 - i);
        }
    }

    /// <summary>
    /// Clears each item's LabelEffect onFinished handlers before returning it to the pool, then
    /// hides the panel and notifies BattleLogic. m_dialogs and the cursor are left as they are, so
    /// a later ShowNextDialog call just hides again.
    /// </summary>
    public void HideDialogs()
    {
        for (int i = 0; i < m_existDialogs.Count; i++)
        {
            m_existDialogs[i].LabelEffect.onFinished.Clear();
            Singleton<GameObjectPool>.Instance.RecycleGameObject(m_existDialogs[i].gameObject);
        }
        m_existDialogs.Clear();
        Dialog.SetActive(false);
        BattleLogic.Instance.DialogEnds();
    }
}
