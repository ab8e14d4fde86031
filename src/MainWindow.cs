/*
 * Runs the lasting main frame: navigation buttons that open the town, battle, equipment, pack,
 * skill and mercenary windows, a marker image moved onto the selected button, a new-item badge
 * check, and a scrolling notice banner. OnStart opens the town window and requests both item bags.
 * OnEnable requests task info and guide progress and subscribes three handlers, which OnDisable
 * and doDestroy remove. The badge handler compares worn equipment with bag contents for the player
 * and three mercenary slots and broadcasts the results as events. The banner handler tweens a
 * label across the bar; when it finishes, it clears MessageLogic's showing flag and calls ShowMsg
 * again.
 */
using System;
using UnityEngine;
using R2;
using LanveTo;
using Mogo.Util;
using Mogo.Game;
using ProtoBuf;
using Config = OBRANOR.Config;
 
public class MainWindow : WindowBase
{
    /// <summary>
    /// 公告按钮
    /// </summary>
    public ButtonBase buttonAnnouncement;
    /// <summary>
    /// 艺术枝蔓按钮
    /// </summary>
    public ButtonBase buttonGoddess;
    /// <summary>
    /// 星石按钮
    /// </summary>
    public ButtonBase buttonStarSoul;

    /// <summary>
    /// 背包按钮
    /// </summary>
    public ButtonBase PackBtn;

    /// <summary>
    /// Marker image placed over the selected navigation button. UpdateSelectPos, OpenBattleWindow,
    /// the goto methods and the UpdateMainUI handler move it.
    /// </summary>
    public UISprite m_OGetImg;

    // 消息提示条
    public GameObject m_ONoticeBg;

    /// <summary>
    /// Label that UpdateMsgUIHandel scrolls across the notice bar. It must carry a TweenPosition
    /// component.
    /// </summary>
    public UILabel m_OnoticeLabel;

    void Awake()
    {

    }

    //绑定事件
    void OnEnable()
    {
        // Daily and growth task info are requested on every enable, not only the first.
        Singleton<TaskLogic>.Instance.SendDailyTaskInfo();
        Singleton<TaskLogic>.Instance.SendGrowthTaskInfo();

        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMainUI, UpdateUIHandel);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMainNewSign, UpdateNewSignHandel);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMsgUI, UpdateMsgUIHandel);

        Singleton<GuideManager>.Instance.GetGuideProgress();
    }
    //解绑事件
    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMainUI, UpdateUIHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMainNewSign, UpdateNewSignHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMsgUI, UpdateMsgUIHandel);
    }

    //销毁的时候解绑定事件
    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMainUI, UpdateUIHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMainNewSign, UpdateNewSignHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMsgUI, UpdateMsgUIHandel);
    }

    void UpdateUIHandel(params object[] par)
    {
        // Always snaps the marker back to the battle button, whatever arguments the event carries.
        m_OGetImg.transform.position = transform.Find("Common/BattleBtn").position;
    }

    void UpdateNewSignHandel(params object[] par)
    {
        GameObject newSign = transform.Find("Common/EquipBtn/NewSign").gameObject;
        bool find = false;
        // The slot index is body part type minus one, so part types 1 to 10 fill indexes 0 to 9,
        // and any other type throws IndexOutOfRangeException. A slot with no worn item keeps UID
        // 0.
        int[] arrayIUId = new int[10];
        foreach (int key in GameData.Instance.equipWareKeyList)
        {
            EquipBagData existItem = GameData.Instance.equipBagListData.m_equipBagListData[key];
            // Only items whose role id equals the player's account id count as the player's. A
            // later item for the same part overwrites an earlier one.
            if (existItem.iRoleId == GameData.Instance.playerData.iAccId)
            {
                int bodyPartType = existItem.iBodyPartType;
                arrayIUId[bodyPartType-1] = existItem.iUId;
            }
        }
        // Stops at the first slot BetterSign reports. The slot number passed is i+1 so that it
        // matches the part type.
        for (int i = 0; i < 10; i++)
        {
            if (GameData.Instance.equipBagListData.BetterSign(i+1, arrayIUId[i], GameData.Instance.playerData.iCareer, GameData.Instance.playerData.iAccId) == true)
            {
                find = true;
                break;
            }
        }

        // Mercenary slots are scanned even when the player already has a hit, because each slot's
        // own result is broadcast below.
        for (int j = 0; j < 3; j++)
        {
            bool innerFind = false;
            MercenarySlotInfo info = MercenaryData.mercSlotInfoList[j];
            // Empty slots are skipped entirely, so no UpdateMercenaryNewSign event is sent for
            // them.
            if (info.mercnaryInfo == null) continue;

            int[] arrayIUIdMerc = new int[4];
            foreach (int key in GameData.Instance.equipWareKeyList)
            {
                EquipBagData existItem = GameData.Instance.equipBagListData.m_equipBagListData[key];
                // For mercenaries, items are matched on the slot's career value rather than on an
                // account id.
                if (existItem.iRoleId == info.career)
                {
                    int bodyPartType = existItem.iBodyPartType;
                    int BodyOrder = 0;
                    // Maps the four tracked parts to indexes 0 to 3. Any other part type leaves
                    // BodyOrder at 0.
                    switch((ItemBodyPartType)bodyPartType)
                    {
                        case ItemBodyPartType.ItemBodyPartType_mainHand:
                            BodyOrder = 0;
                            break;
                        case ItemBodyPartType.ItemBodyPartType_offHand:
                            BodyOrder = 1;
                            break;
                        case ItemBodyPartType.ItemBodyPartType_chest:
                            BodyOrder = 2;
                            break;
                        case ItemBodyPartType.ItemBodyPartType_legGuard:
                            BodyOrder = 3;
                            break;
                        default:
                            break;
                    }
                    arrayIUIdMerc[BodyOrder] = existItem.iUId;
                }
            }

            // Maps each index back to its part type for the BetterSign call. The career is passed
            // both as a byte and as the role id.
            for (int i = 0; i < arrayIUIdMerc.Length; i++)
            {
                ItemBodyPartType bodyType = ItemBodyPartType.ItemBodyPartType_mainHand;
                switch (i)
                {
                    case 0:
                        bodyType = ItemBodyPartType.ItemBodyPartType_mainHand;
                        break;
                    case 1:
                        bodyType = ItemBodyPartType.ItemBodyPartType_offHand;
                        break;
                    case 2:
                        bodyType = ItemBodyPartType.ItemBodyPartType_chest;
                        break;
                    case 3:
                        bodyType = ItemBodyPartType.ItemBodyPartType_legGuard;
                        break;
                    default:
                        break;
                }

                if (GameData.Instance.equipBagListData.BetterSign((int)bodyType, arrayIUIdMerc[i], (byte)info.career, info.career) == true)
                {
                    find = true;
                    innerFind = true;
                    break;
                }
            }
            // Sent once for each non-empty slot, with the slot index and whether that slot had a
            // hit.
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMercenaryNewSign, new object[] { j, innerFind });
        }

        // The pack flag is true if the player or any mercenary slot had a hit.
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, new object[] { funcEnum.Pack, find });
    }

    /// <summary>
    /// The marker moves before the window opens. The callback then calls ShowBattleMsg on the
    /// opened BattleWindow.
    /// </summary>
    public void OpenBattleWindow()
    {
        m_OGetImg.transform.position = transform.Find("Common/BattleBtn").position;
        UIManager.Instance.openWindow<BattleWindow>((c) =>
        {
            c.ShowBattleMsg();
        });
    }

    //更新选中的按钮位置
    public void UpdateSelectPos(string name)
    {
        // Builds the button path from the window name; for example, MercWindow gives
        // Common/MercBtn. Names with no case return early and leave the marker where it is.
        string uiPath = "Common/";
        switch (name)             //这里这里添加所有主界面可跳转界面。
        {
            case "MainTownWindow":
                uiPath += "MainTownBtn";
                break;
            case "BattleWindow":
                uiPath += "BattleBtn";
                break;

            case "EquipWindow":
                uiPath += "EquipBtn";
                break;

            case "PackWindow":
                uiPath += "PackBtn";
                break;

            case "SkillWindow":
                uiPath += "SkillBtn";
                break;

            case "MercWindow":
                uiPath += "MercBtn";
                break;

            default:
                return;
        }
        // If the button is missing, the marker stays where it is and only a log line is written.
        if (transform.Find(uiPath) != null)
        {
            m_OGetImg.transform.position = transform.Find(uiPath).position;
        }
        else
        {
            Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!   transform cant find  !!!!!!!!!!!!!!!!!");
        }
    }
    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);

        if (go.name == null) return;
        AudioManager.Instance.PlayAudio(1);
        switch (go.name)
        {
            case "MainTownBtn":
                UIManager.Instance.openWindow<MainTownWindow>();
                break;
            case "BattleBtn":
                // For each guarded button, a true result from ShowFuncEnableTip ends the click
                // without opening the window.
                if (GameLogic.ShowFuncEnableTip(2001, false)) return;
                UIManager.Instance.openWindow<BattleWindow>();
                break;
            case "EquipBtn":
                if (GameLogic.ShowFuncEnableTip(3001, false)) return;
                // If the equipment bag does not report InitSign, a bag request is sent first. The
                // window opens in both branches.
                if (GameData.Instance.equipBagListData.InitSign() == true)
                {
                    UIManager.Instance.openWindow<EquipWindow>();
                }
                else
                {
                    Singleton<PackLogic>.Instance.SendEquipBag();
                    UIManager.Instance.openWindow<EquipWindow>();
                }
                break;

            case "PackBtn":
                if (GameLogic.ShowFuncEnableTip(4001, false)) return;
                // Both bags must report InitSign for the direct open. If either one does not, both
                // bags are requested again.
                if (GameData.Instance.equipBagListData.InitSign() == true && GameData.Instance.consumeItemBagListData.InitSign() == true)
                {
                    UIManager.Instance.openWindow<PackWindow>();
                }
                else
                {
                    Singleton<PackLogic>.Instance.SendEquipBag();
                    Singleton<PackLogic>.Instance.SendConsumeItemBag();
                    UIManager.Instance.openWindow<PackWindow>();
                }
                break;

            case "SkillBtn":
                if (GameLogic.ShowFuncEnableTip(5001, false)) return;
                UIManager.Instance.openWindow<SkillWindow>();
                break;

            case "MercBtn":
                if (GameLogic.ShowFuncEnableTip(6001, false)) return;
                UIManager.Instance.openWindow<MercWindow>();
                break;
        }
    }

    /// <summary>
    /// Plays a sound and the default clip of the pack button's Animation component.
    /// </summary>
    public void packShake()
    {
        AudioManager.Instance.PlayAudio(6);
        PackBtn.GetComponent<Animation>().Play();
    }

    public void gotoSkillWindow()
    {
        // Moves the marker and opens the skill window directly, without the guard used by the
        // SkillBtn click.
        GameObject go = transform.FindChild("Common/SkillBtn").gameObject;
        m_OGetImg.transform.position = go.transform.position;
        UIManager.Instance.openWindow<SkillWindow>();
    }

    public void gotoMercenaryWindow()
    {
        GameObject go = transform.FindChild("Common/MercBtn").gameObject;
        m_OGetImg.transform.position = go.transform.position;
        UIManager.Instance.openWindow<MercWindow>();
    }

    /// <summary>
    /// Opens the town window as the first content and requests both item bags at startup.
    /// </summary>
    public override void OnStart()
    {
        base.OnStart();
        UIManager.Instance.openWindow<MainTownWindow>();
        Singleton<PackLogic>.Instance.SendEquipBag();
        Singleton<PackLogic>.Instance.SendConsumeItemBag();
    }

    public override void DoUpdate()
    {
        base.DoUpdate();
    }

    /// <summary>
    /// 更新消息处理器。
    /// </summary>
    public void UpdateMsgUIHandel(params object[] par)
    {
        // Expects par[0] to be the message string. A non-string argument throws
        // InvalidCastException.
        m_ONoticeBg.SetActive(true);
        m_OnoticeLabel.gameObject.SetActive(true);
        String msgText = (String)par[0];
        
        m_OnoticeLabel.text = msgText;
        
        // The label scrolls from x 375 to minus 375 minus the label width, at 60 units per second.
        // For a label 150 wide, the end is -525, the distance is 900 and the duration is 15
        // seconds.
        float speed = 60;
        float initPosX = 375;
        float lastPosX = -375 - m_OnoticeLabel.width;

        TweenPosition tw = m_OnoticeLabel.GetComponent<TweenPosition>();
        
        tw.from = new Vector3(initPosX, 0, 0);
        tw.to = new Vector3(lastPosX, 0, 0);
        
        tw.duration = (initPosX - lastPosX) / speed;
        
        // The tween is reset before playing so that each message starts again from the right edge.
        tw.ResetToBeginning();
        tw.Play(true);
        // This flag marks a message as on screen until MsgPlayFinish clears it.
        Singleton<MessageLogic>.Instance.bShowSign = true;
        tw.AddOnFinished(MsgPlayFinish);

    }
    /// <summary>
    /// 消息播放结束以后，
    /// </summary>

    public void MsgPlayFinish()
    {
        // Hides the label but leaves the background active, clears the showing flag, and only then
        // calls ShowMsg.
        m_ONoticeBg.SetActive(true);
        m_OnoticeLabel.gameObject.SetActive(false);
        Singleton<MessageLogic>.Instance.bShowSign = false;
        Singleton<MessageLogic>.Instance.ShowMsg();

    }
}
