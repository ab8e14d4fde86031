/*
 * Shows one equipment item in a window and handles the actions on it. Awake captures
 * GameData.itemGuid as the item's uid. A caller then uses ShowSelfUI, ShowOtherUI or
 * ShowChatEquipUI, which set GameData.equipSign to 1, 2 or 3 and fill m_equipBagData; ShowUI then
 * draws the header, gems and buttons. buttonEventBase branches on the clicked object's name to
 * send requests to the logic singletons and to open or close windows. While enabled,
 * UpdatePackEquip events redraw the window from the player's bag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EquipDetailWindow : WindowBase 
{
    public UIButton unwieldBtn;
    public UIButton changeBtn;
    public UIButton sellBtn;
    public UISprite lockSprite;

    public UIScrollView detailScrollView;

    /// <summary>
    /// Copied once in Awake, so GameData.itemGuid must already be set when this window wakes. Later
    /// changes to itemGuid, including the one in ShowOtherUI, do not change it.
    /// </summary>
    private int iUId;

    [HideInInspector]
    public EquipBagData m_equipBagData;

    // Use this for initialization
    void Awake()
    {
        iUId = Singleton<GameData>.Instance.itemGuid;
    }

    void Start()
    {
        base.Start();

        Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.EquipDetailWindow);
    }

    private void OnEnable()
    {
        // The subscription lives only while the component is enabled; OnDisable and doDestroy
        // remove it.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateEquipUIHandel);
    }

    private void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateEquipUIHandel);
    }

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateEquipUIHandel);
    }

    private void UpdateEquipUIHandel(params object[] par)
    {
        // This always passes false, so a refresh reloads the player's bag entry for iUId,
        // whichever Show method opened the window. The scroll view's item list is rebuilt
        // afterwards.
        ShowUI(false);

        if (detailScrollView != null)
        {
            detailScrollView.GetComponent<AddEquipDetailItem>().ShowUI();
        }
    }

    override public void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);

        string goName = go.name;

        // Branches match on GameObject names, so renaming a button in the prefab silently disables
        // its action.
        if (goName == "UnwieldBtn")
        {
            // When the selected role is the player's own account, a take-off request is sent;
            // otherwise a mercenary slot request is sent with 2 and the item uid. The window
            // closes right after, without waiting for a reply.
            if (Singleton<GameData>.Instance.iRoleID == Singleton<GameData>.Instance.playerData.iAccId)
            {
                Singleton<EquipLogic>.Instance.SendTakeoffEquip(Singleton<GameData>.Instance.iRoleID, iUId);
            }
            else
            {
                Singleton<EquipLogic>.Instance.SendMercenarySlotEquip(Singleton<GameData>.Instance.iRoleID, 2, iUId);
            }
            Singleton<UIManager>.Instance.removeWindow(this);
        }
        else if (goName == "ChangeBtn")
        {
            // A true result from ShowFuncEnableTip stops the action before any state is changed.
            if (GameLogic.ShowFuncEnableTip(3004, false))
                return;

            // Part type and uid are passed to the next window through GameData before it opens.
            Singleton<GameData>.Instance.partType = (ItemBodyPartType)m_equipBagData.iBodyPartType;//部位
            Singleton<GameData>.Instance.itemGuid = iUId;//装备guid

            Singleton<UIManager>.Instance.openDialogWindow<EquipChangeWindow>();
            Singleton<UIManager>.Instance.removeWindow(this);
        }
        else if (goName == "SellBtn")
        {
            bool ishasGem = false;

            // Any gem slot with an id above 0 blocks the sale and shows err1204.
            for (int i = 0; i < m_equipBagData.gems.Count; i++)
            {
                if (m_equipBagData.gems[i] > 0)
                {
                    ishasGem = true;
                    break;
                }
            }

            if (ishasGem)
            {
                //有宝石
                TipsManager.Instance.ShowTips(LanguageRead.TextById("err1204"));
                return;
            }
            else
            {
                // An item with iLocked 1 cannot be sold; only iLocked 0 reaches the sale request.
                if (m_equipBagData.iLocked == 1)
                {
                    //解锁状态
                    //提示玩家解锁状态不可出售
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("err1203"));
                }
                else
                {
                    //锁定状态

                    //创建一个待售列表 插入当前装备
                    List<int> equipSellKeyList = new List<int>();
                    // The sell request takes a list, which here holds just this item's uid.
                    equipSellKeyList.Add(m_equipBagData.iUId);

                    //传奇提示出售
                    bool bLegend = false;
                    // Quality 5 items need confirmation first. The callback captures the list and
                    // sends it, then closes the window, only when the player confirms.
                    if (m_equipBagData.iQuality == 5)
                    {
                        bLegend = true;
                    }

                    if (bLegend)
                    {
                        //传奇出售提示
                        Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(ConfirmBoxID.EquipDetail,
                            LanguageRead.TextById("Backpack1036"), LanguageRead.TextById("Backpack1035"), (bool ok) =>
                            {
                                if (ok)
                                {
                                    Singleton<PackLogic>.Instance.sendSellEquip(equipSellKeyList);
                                    Singleton<UIManager>.Instance.removeWindow(this);
                                }
                            });
                    }
                    else
                    {
                        Singleton<PackLogic>.Instance.sendSellEquip(equipSellKeyList);
                        Singleton<UIManager>.Instance.removeWindow(this);
                    }
                }
            }
        }
        else if (goName == "LockBtn")
        {
            //发送请求锁定装备协议
            Singleton<PackLogic>.Instance.SendEquipLock(iUId);
        }
        else if (goName == "TransformBtn")
        {
            if (GameLogic.ShowFuncEnableTip(1030, false))
                return;

            //转化==升星
            //根据选择的装备获取该装备的解锁状态
            if (m_equipBagData.iLocked == 0)
            {
                //装备状态为锁定才可以传换
                Singleton<GameData>.Instance.itemGuid = iUId;
                Singleton<UIManager>.Instance.openDialogWindow<TransformWindow>();
            }
            else if (m_equipBagData.iLocked == 1)
            {
                //未锁定 - 弹出不能转换提示
                TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipTransform2011"));
            }
        }
        else if (goName == "SendEquipBtn")
        {
            // The item is converted before the window is destroyed, and the callback captures this
            // local copy rather than reading the component's field.
            LanveTo.INFO_EQUIP equip = m_equipBagData.InfoEquipParse();
            GameObject.DestroyImmediate(this.gameObject);
            Singleton<UIManager>.Instance.openWindow<BattleWindow>((c) =>
                {
                    c.ShowChat(equip);
                });
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMainUI);


        }
    }

    public void ShowSelfUI()
    {
        //获得当前装备数据
        Singleton<GameData>.Instance.equipSign = 1;

        // Same bag lookup that ShowUI(false) repeats right after; iUId must be a key in the bag.
        m_equipBagData = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[iUId];

        ShowUI(false);
    }

    //显示好友身上的装备
    public void ShowOtherUI(int bodyType)
    {
        Singleton<GameData>.Instance.equipSign = 2;
        // A friend's item is fetched by body type, and itemGuid is overwritten with that body
        // type, not a uid. iUId is unchanged.
        m_equipBagData = Singleton<GameData>.Instance.friendData.FindEquipData(bodyType);
        Singleton<GameData>.Instance.itemGuid = bodyType;

        ShowUI(true);

        // The bottom frame is hidden for friend and chat views, so its buttons cannot act on
        // someone else's item.
        transform.FindChild("BgFrame/BottomFrame").gameObject.SetActive(false);
    }

    //显示聊天中装备信息
    public void ShowChatEquipUI(LanveTo.INFO_EQUIP equip)
    {
        // On null, equipSign is left unchanged and nothing is drawn.
        if (equip == null)
            return;

        Singleton<GameData>.Instance.equipSign = 3;

        // Built from the chat packet alone, so this item is not in the player's bag.
        m_equipBagData = new EquipBagData();
        m_equipBagData.DataParse(equip);

        ShowUI(true);

        transform.FindChild("BgFrame/BottomFrame").gameObject.SetActive(false);
    }

    /// <summary>
    /// Passing true keeps the m_equipBagData the caller set; false reloads it from the bag by iUId.
    /// A null item skips all drawing.
    /// </summary>
    private void ShowUI(bool fromChat = false)
    {
        if(!fromChat)
            m_equipBagData = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[iUId];
        if (m_equipBagData != null)
        {
            //显示顶部基本信息
            UISprite equipShowIcon = transform.FindChild("BgFrame/TopFrame/Icon").GetComponent<UISprite>();
            if (equipShowIcon != null)
                equipShowIcon.spriteName = m_equipBagData.strIcon;


            UISprite equipCountKuang = transform.FindChild("BgFrame/TopFrame/Icon/Kuang").GetComponent<UISprite>();
            if (equipCountKuang != null)
                equipCountKuang.spriteName = Singleton<GameData>.Instance.itemQualityPicNames[m_equipBagData.iQuality - 1];

            GameObject equipIsLock = transform.FindChild("BgFrame/TopFrame/Icon/Locked").gameObject;
            equipIsLock.SetActive(m_equipBagData.iLocked == 1 ? true : false);

            UILabel equipShowLv = transform.FindChild("BgFrame/TopFrame/Icon/LvLabel").GetComponent<UILabel>();
            if (equipShowLv != null)
                equipShowLv.text = "LV." + m_equipBagData.iLv.ToString();

            UILabel equipName = transform.FindChild("BgFrame/TopFrame/NameBg/Name").GetComponent<UILabel>();
            if (equipName != null)
                equipName.text = Singleton<GameData>.Instance.itemQualityFontColor[m_equipBagData.iQuality - 1] + m_equipBagData.strName;

            UILabel equipStrenLv = transform.FindChild("BgFrame/TopFrame/NameBg/StrenLv").GetComponent<UILabel>();
            if (equipStrenLv != null)
                equipStrenLv.text = "+" + m_equipBagData.iStrenLv.ToString();

            UILabel equipType = transform.FindChild("BgFrame/TopFrame/Instruction").GetComponent<UILabel>();
            if (equipType != null)
                equipType.text = LanguageRead.TextById("Basic_" + (209 + m_equipBagData.iBodyPartType).ToString());

            UISprite equipCareer = transform.FindChild("BgFrame/TopFrame/WarriorPic/Sprite").GetComponent<UISprite>();
            // Job type 0 hides the career icon; any other value indexes careerIconName directly.
            if (m_equipBagData.iJobType == 0)
            {
                equipCareer.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                equipCareer.transform.parent.gameObject.SetActive(true);
                equipCareer.spriteName = PlayerData.careerIconName[m_equipBagData.iJobType];
            }



            //显示当前装备的宝石

            for (int i = 1; i <= 4; i++)
            {
                UISprite equipGemPicture = transform.FindChild("BgFrame/TopFrame/GemFrame/Gem" + i).GetComponent<UISprite>();
                if (equipGemPicture != null)
                {
                    if (i <= m_equipBagData.gemIconNames.Count)
                    {
                        equipGemPicture.spriteName = m_equipBagData.gemIconNames[i - 1];
                        equipGemPicture.gameObject.SetActive(true);
                    }
                    else
                    {
                        equipGemPicture.gameObject.SetActive(false);
                    }
                }
            }

            //显示装备属性信息

            if (m_equipBagData.iRoleId == 0)
            {
                //统一装备和魂器没有英雄穿戴这二个按钮
                unwieldBtn.gameObject.SetActive(false);
                changeBtn.gameObject.SetActive(false);
                sellBtn.gameObject.SetActive(true);
            }
            else
            {
                //统一装备和魂器有英雄穿戴这二个按钮
                unwieldBtn.gameObject.SetActive(true);
                changeBtn.gameObject.SetActive(true);
                sellBtn.gameObject.SetActive(false);
            }

            UpdateLockUI();

        }
    }

    /// <summary>
    /// 本地更新加锁状态
    /// </summary>
    public void UpdateLockUI()
    {
        // iLocked 0 gets "SuoDing" and 1 gets "JieSuo"; any other value leaves the sprite
        // unchanged. This reads m_equipBagData without a null check, so an item must be set first.
        if (m_equipBagData.iLocked == 0)
        {
            //加锁状态
            lockSprite.spriteName = "SuoDing";
        }
        else if (m_equipBagData.iLocked == 1)
        {
            //解锁状态
            lockSprite.spriteName = "JieSuo";
        }
    }


}
