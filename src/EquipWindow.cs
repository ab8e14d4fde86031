/*
 * Shows the equipment, attribute and skill panel for either the main hero or one of the mercenary
 * slots, chosen by m_eRoleType. Start fills the top portrait row, then ShowUIEquip picks the hero
 * or mercenary container, after which SetAttrVal writes the stat labels and ShowSkill lays out
 * four skill slots. Data comes from the GameData singleton and from
 * MercenaryData.mercSlotInfoList, which mercenary roles index by the role type's integer value
 * minus one. Event handlers registered in OnEnable redraw parts of the panel when equipment, skill
 * grids or mercenary data change. Button clicks are dispatched in buttonEventBase by GameObject
 * name.
 */
using UnityEngine;
using R2;
using System;
using spine;
using OBRANOR.Config;
using LanveTo;

public class EquipWindow : WindowBase
{
    /// <summary>
    /// Hero slot widgets; entry i shows the item whose body part type is i + 1, and
    /// ShowEquipIconContainer reads a ten-element table with the same index, so this array must not
    /// hold more than ten entries.
    /// </summary>
    public GameObject[] equipArr;//主角装备图标数组
    /// <summary>
    /// Mercenary slot widgets in the order main hand, off hand, chest, leg guard;
    /// ShowMercenaryContainer reads a four-element table with the same index, so this array must
    /// not hold more than four entries.
    /// </summary>
    public GameObject[] equipMercenaryArr;//佣兵装备图标数组
    /// <summary>
    /// Stat labels are written only by SetAttrVal; each one shows -1 when its value could not be
    /// found for the selected role.
    /// </summary>
    public UILabel LvValue;
    public UILabel DamageValue;
    public UILabel HpValue;
    public UILabel MagicValue;
    public UILabel PowerValue;
    public UILabel SmartValue;
    public UILabel IntelligenceValue;
    public UILabel PhysicalPowerValue;

    /// <summary>
    /// For mercenary values the slot list index is the enum's integer value minus one, so a value
    /// of 2 reads mercSlotInfoList[1]. Every display method reads this property, so set it before
    /// calling ShowUIEquip or ShowSkill.
    /// </summary>
    public RoleType m_eRoleType
    {
        get;
        set;
    }

    void Awake()
    {
        // The panel opens on the hero, and GameData.iRoleID is set to the player's account id, the
        // same id ShowEquipIconContainer uses to pick the hero's worn items.
        m_eRoleType = RoleType.Hero;

        Singleton<GameData>.Instance.iRoleID = Singleton<GameData>.Instance.playerData.iAccId;
    }

    void Start()
    {
        // ShowTop draws the portrait row for all slots regardless of role; ShowUIEquip also runs
        // SetAttrVal and ShowSkill itself.
        ShowTop();
        ShowUIEquip();
        ShowSkill();
    }

    void OnEnable()
    {
        // Each registration here is removed in OnDisable and again in doDestroy, so these handlers
        // fire only while the window is enabled.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateEquipUIHandel);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateSkillGrid, UpdateSkillGridHandel);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMercEquipUI, UpdateMercEquipUIHandel);

		Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMercenaryNewSign, UpdatemercenaryNewSignHandel);
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateEquipUIHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSkillGrid, UpdateSkillGridHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercEquipUI, UpdateMercEquipUIHandel);

		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercenaryNewSign, UpdatemercenaryNewSignHandel);
    }

    public override void doDestroy()
    {
        base.doDestroy();
        // Removes the same four handlers as OnDisable, for the case where the window is torn down
        // through doDestroy.
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateEquipUIHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSkillGrid, UpdateSkillGridHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercEquipUI, UpdateMercEquipUIHandel);

		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercenaryNewSign, UpdatemercenaryNewSignHandel);
    }

    void UpdateEquipUIHandel(params object[] par)
    {
        ShowUIEquip();
    }

    void UpdateSkillGridHandel(params object[] par)
    {
        ShowSkill();
    }

    void UpdateMercEquipUIHandel(params object[] par)
    {
        // Cultivate buttons exist only in the mercenary container, so the state buttons are
        // refreshed only for mercenary roles; the stats are redrawn for either role.
        if (m_eRoleType != RoleType.Hero)
            ShowMercenaryState();
        SetAttrVal(m_eRoleType);
    }

    private void UpdatemercenaryNewSignHandel(params object[] par)
    {
        // par[0] is a zero-based slot index and par[1] the visibility flag; index 0 toggles
        // TopWidget/MercenaryIcon1/NewSign.
        int index = (int)par[0];
        bool active = (bool)par[1];
        GameObject NewSign1 = transform.FindChild("TopWidget/MercenaryIcon" + (index + 1) + "/NewSign").gameObject;
        NewSign1.SetActive(active);

    }

    public override void buttonEventBase(GameObject go)
    {
        // Dispatch is by GameObject name, so a child renamed in the prefab falls into the default
        // case and its click does nothing.
        base.buttonEventBase(go);
        string goName = go.name;
        switch (goName)
        {
            case "MoreAttributeBtn"://更多属性
                if (m_eRoleType == RoleType.Hero)
                {
                    // When ShowFuncEnableTip returns true the handler returns before any window
                    // opens; each feature below is guarded the same way with its own FunctionID.
                    if (GameLogic.ShowFuncEnableTip(FunctionID.Equip))
                        return;
                    Singleton<UIManager>.Instance.openDialogWindow<AttrDetailWindow>();
                }
                else
                {
                    if (GameLogic.ShowFuncEnableTip(FunctionID.Mercenary))
                        return;
                    // The slot and its mercenary are read before the asynchronous prefab load, so
                    // the callback shows the mercenary chosen at click time even if m_eRoleType
                    // changes before loading ends.
                    MercenarySlotInfo mercInfo = MercenaryData.mercSlotInfoList[(int)m_eRoleType - 1];
                    MercenaryInfo merc = mercInfo.mercnaryInfo;
                    Singleton<AssetCacheMgr>.Instance.LoadInstance<GameObject>("Prefabs/MercAttDetail.prefab", delegate(GameObject o)
                    {
                        UIMercenaryDetail view = o.GetComponent<UIMercenaryDetail>();
                        // The loaded detail view is parented under this window and reset to unit
                        // scale at the window's origin.
                        o.transform.parent = transform;
                        o.transform.localScale = Vector3.one;
                        o.transform.localPosition = Vector3.zero;
                        view.Show(merc);
                    });
                }
                break;
            case "ReplaceBtn"://更换
                // The switch to the mercenary window goes through MainWindow; if that window is
                // not found the click does nothing.
                MainWindow mainWindow = Singleton<UIManager>.Instance.getWindow<MainWindow>();
                if (mainWindow != null)
                {
                    mainWindow.gotoMercenaryWindow();
                }
                break;
            case "Cultivate1Btn":
            case "Cultivate2Btn":
                // Both cultivate buttons share this branch: state 1 sends RequestSlot with 2,
                // state 2 sends it with 1, and any other state sends nothing and shows no tip.
                MercenarySlotInfo mercItemBg = MercenaryData.mercSlotInfoList[(int)m_eRoleType - 1];
                if (mercItemBg.iState == 1)
                {
                    Singleton<MercLogic>.Instance.RequestSlot(mercItemBg.mercID, 2);
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1033"), R2Color.Argin);
                }
                else if (mercItemBg.iState == 2)
                {
                    Singleton<MercLogic>.Instance.RequestSlot(mercItemBg.mercID, 1);
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1033"), R2Color.Argin);
                }
                break;
            // All eight skill slot buttons, filled or empty, trigger the same action, chosen by
            // role.
            case "Icon1":
            case "Icon2":
            case "Icon3":
            case "Icon4":
            case "IconNull1":
            case "IconNull2":
            case "IconNull3":
            case "IconNull4":
                if (m_eRoleType == RoleType.Hero)
                {
                    if (GameLogic.ShowFuncEnableTip(FunctionID.Skill))
                        return;
                    MainWindow m_MainWind = Singleton<UIManager>.Instance.getWindow<MainWindow>();
                    if (m_MainWind != null)
                    {
                        m_MainWind.gotoSkillWindow();
                    }
                }
                else
                {
                    if (GameLogic.ShowFuncEnableTip(FunctionID.MercSkill))
                        return;
                    MercenarySlotInfo mercInfo = MercenaryData.mercSlotInfoList[(int)m_eRoleType - 1];
                    MercenaryInfo m_merc = mercInfo.mercnaryInfo;
                    // Same capture-before-load pattern as the detail view, but the skill view is
                    // placed 27 units below the window origin.
                    Singleton<AssetCacheMgr>.Instance.LoadInstance<GameObject>("Prefabs/MercSkill.prefab", delegate(GameObject o)
                    {
                        MercSkillWindow view = o.GetComponent<MercSkillWindow>();
                        o.transform.parent = transform;
                        o.transform.localScale = Vector3.one;
                        o.transform.localPosition = new Vector3(0, -27, 0);
                        view.Show(m_merc);
                    });

                }
                break;
            case "SoulsBtn"://英魂
                // Unlike the guards above, this one does not depend on the selected role.
                if (GameLogic.ShowFuncEnableTip(FunctionID.SoulHorcrux))
                    return;
                Singleton<UIManager>.Instance.openDialogWindow<SoulHorcruxWindow>();
                break;
            case "WearBtn"://一键穿戴
                //找出最佳装备 穿装备
                System.Collections.Generic.List<int> uids = Singleton<GameData>.Instance.equipBagListData.BetterEquips(Singleton<GameData>.Instance.playerData.iCareer, Singleton<GameData>.Instance.playerData.iAccId);
                if (uids.Count > 0)
                {
                    Singleton<EquipLogic>.Instance.SendWareEquipBatch(Singleton<GameData>.Instance.playerData.iAccId, uids);
                }
                break;
            default:
                break;
        }

    }

    //顶头子
    public void ShowTop()
    {
        // Exactly three mercenary slots are read, so mercSlotInfoList must hold at least three
        // entries; portrait i shows slot i - 1.
        PlayerData playerData = Singleton<GameData>.Instance.playerData;
        System.Collections.Generic.List<MercenarySlotInfo> mercInfoList = MercenaryData.mercSlotInfoList;
        UISprite heroIcon = transform.FindChild("TopWidget/HeroIcon/Icon").GetComponent<UISprite>();
        heroIcon.spriteName = playerData.strIcon;
        for (int i = 1; i <= 3; i++)
        {
            UISprite icon = transform.FindChild("TopWidget/MercenaryIcon" + i + "/Icon").GetComponent<UISprite>();
            UISprite lockgo = transform.FindChild("TopWidget/MercenaryIcon" + i + "/Lock").GetComponent<UISprite>();
            MercenarySlotInfo info = mercInfoList[i - 1];
            if (info.mercID == 0)//上阵佣兵为0，不显示图标，显示锁
            {
                icon.gameObject.SetActive(false);
                lockgo.gameObject.SetActive(true);
            }
            else
            {
                icon.gameObject.SetActive(true);
                lockgo.gameObject.SetActive(false);
                string temp = string.Empty;
                // The portrait sprite comes from the mercenary config entry keyed by the slot's
                // mercID.
                R2CfgMercenary cfg = OBRANOR.Config.R2ConfigBase<int,OBRANOR.Config.R2CfgMercenary>.dataMap.Get(info.mercID);
                temp = cfg.icon;
                icon.spriteName = temp;
            }
        }
    }

    //显示UI装备
    public void ShowUIEquip()
    {
        // Only the container for the selected role is refreshed here; an unrecognised role
        // refreshes neither.
        switch (m_eRoleType)
        {
            case RoleType.Hero:
                ShowEquipIconContainer();
                break;
            case RoleType.Mercenary1:
            case RoleType.Mercenary2:
            case RoleType.Mercenary3:
                ShowMercenaryContainer(m_eRoleType);
                break;
            default:
                break;
        }
        // Stats and skills are redrawn after either container, and for an unrecognised role as
        // well.
        SetAttrVal(m_eRoleType);
        ShowSkill();
    }

    //显示主角容器
    public void ShowEquipIconContainer()
    {
        UILabel Name = transform.FindChild("MiddleWidget/EquipIconContainer/Name").GetComponent<UILabel>();
        Name.text = Singleton<GameData>.Instance.playerData.strRoleName;
        // equipIds maps body part type to item unique id: part type 1 goes to index 0, so a part
        // type outside 1..10 throws. Entries left at 0 mean an empty slot, and if two worn items
        // share a part type, the later one in equipWareKeyList wins.
        int[] equipIds = new int[10];
        // Only worn items whose iRoleId equals the player's account id belong to the hero.
        foreach (int id in Singleton<GameData>.Instance.equipWareKeyList)
        {
            EquipBagData d = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[id];
            if (d.iRoleId == Singleton<GameData>.Instance.playerData.iAccId)
            {
                int iBodyPartType = d.iBodyPartType;
                equipIds[iBodyPartType - 1] = d.iUId;
            }
        }

        // Slot i is drawn with body part type i + 1, the inverse of the mapping above, so each
        // widget lines up with its table entry.
        for (int i = 0; i < equipArr.Length; i++)
        {
            //显示装备图标
            SetUIEquip(RoleType.Hero, i, equipIds[i], i + 1, Singleton<GameData>.Instance.playerData.iCareer, Singleton<GameData>.Instance.playerData.iAccId);
        }
    }

    //显示佣兵容器
    public void ShowMercenaryContainer(RoleType theType)
    {
        // The slot list is indexed by the role's integer value minus one; this method is only
        // reached for mercenary roles.
        MercenarySlotInfo mercInfo = MercenaryData.mercSlotInfoList[(int)theType - 1];
        UILabel Name = transform.FindChild("MiddleWidget/MercenaryContainer/Name").GetComponent<UILabel>();
        int id = mercInfo.mercID;
        R2CfgMercenary cfg = OBRANOR.Config.R2ConfigBase<int,OBRANOR.Config.R2CfgMercenary>.dataMap.Get(id);
        Name.text = LanguageRead.TextById(cfg.lanNameID);
        MercenaryInfo d = mercInfo.mercnaryInfo;
        // Stars 1..5 are lit up to curstar: a curstar of 3 shows Star1 to Star3 and hides Star4
        // and Star5, and any value above 5 lights all five.
        for (int i = 1; i <= 5; i++)
        {
            GameObject star = transform.FindChild("MiddleWidget/MercenaryContainer/Star/Star" + i).gameObject;
            if (i <= d.curstar)
            {
                star.SetActive(true);
            }
            else
            {
                star.SetActive(false);
            }
        }
        ShowMercenaryState();

        // Unlike the hero's table, these four entries are fixed positions filled by the switch
        // below, not body part types minus one.
        int[] equipIds = new int[4];

        foreach (int id1 in Singleton<GameData>.Instance.equipWareKeyList)
        {
            EquipBagData d1 = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[id1];
            // Mercenary equipment is picked by matching the item's iRoleId against the slot's
            // career value, the same value later passed as role id to SetUIEquip.
            if (d1.iRoleId == mercInfo.career)
            {
                int iBodyPartType = d1.iBodyPartType;
                //四种类型武器，主手、副手、胸铠、腿铠
                switch ((ItemBodyPartType)iBodyPartType)
                {
                    case ItemBodyPartType.ItemBodyPartType_mainHand:
                        equipIds[0] = d1.iUId;
                        break;
                    case ItemBodyPartType.ItemBodyPartType_offHand:
                        equipIds[1] = d1.iUId;
                        break;
                    case ItemBodyPartType.ItemBodyPartType_chest:
                        equipIds[2] = d1.iUId;
                        break;
                    case ItemBodyPartType.ItemBodyPartType_legGuard:
                        equipIds[3] = d1.iUId;
                        break;
                    default:
                        break;
                }
            }
        }

        for (int i = 0; i < equipMercenaryArr.Length; i++)
        {
            //显示装备图标
            ItemBodyPartType placeType = ItemBodyPartType.ItemBodyPartType_mainHand;
            // Each position 0..3 is mapped back to its body part type so BetterSign judges the
            // right slot; a position above 3 falls back to main hand.
            switch (i)
            {
                case 0:
                    placeType = ItemBodyPartType.ItemBodyPartType_mainHand;
                    break;
                case 1:
                    placeType = ItemBodyPartType.ItemBodyPartType_offHand;
                    break;
                case 2:
                    placeType = ItemBodyPartType.ItemBodyPartType_chest;
                    break;
                case 3:
                    placeType = ItemBodyPartType.ItemBodyPartType_legGuard;
                    break;
                default:
                    break;
            }
            // The slot's career value is passed both as the career byte and as the role id.
            SetUIEquip(theType, i, equipIds[i], (int)placeType, (byte)mercInfo.career, mercInfo.career);
        }
    }

    //显示装备图标
    //index 数组的索引号
    //id装备编号
    public void SetUIEquip(RoleType theType, int index, int id, int iBodyPartType, byte iRoleCareer, int iRoleId)
    {
        // The widget comes from the hero or mercenary array by role; an unrecognised role leaves
        // go null and nothing is drawn.
        GameObject go = null;
        switch (theType)
        {
            case RoleType.Hero:
                go = equipArr[index];
                break;
            case RoleType.Mercenary1:
            case RoleType.Mercenary2:
            case RoleType.Mercenary3:
                go = equipMercenaryArr[index];
                break;
            default:
                break;
        }
        if (go == null)
        {
            return;
        }


        UISprite Icon = go.transform.FindChild("Icon").gameObject.GetComponent<UISprite>();
        UISprite Kuang = go.transform.FindChild("Kuang").gameObject.GetComponent<UISprite>();
        UILabel EquipLevel = go.transform.FindChild("EquipLv").gameObject.GetComponent<UILabel>();
        UILabel StrenthLevel = go.transform.FindChild("StrenthLv").gameObject.GetComponent<UILabel>();

        //宝石
        UISprite gem1 = go.transform.FindChild("Gems/Gem1").gameObject.GetComponent<UISprite>();
        UISprite gem1Icon = go.transform.FindChild("Gems/Gem1/Sprite").gameObject.GetComponent<UISprite>();
        UISprite gem2 = go.transform.FindChild("Gems/Gem2").gameObject.GetComponent<UISprite>();
        UISprite gem2Icon = go.transform.FindChild("Gems/Gem2/Sprite").gameObject.GetComponent<UISprite>();
        UISprite gem3 = go.transform.FindChild("Gems/Gem3").gameObject.GetComponent<UISprite>();
        UISprite gem3Icon = go.transform.FindChild("Gems/Gem3/Sprite").gameObject.GetComponent<UISprite>();
        UISprite gem4 = go.transform.FindChild("Gems/Gem4").gameObject.GetComponent<UISprite>();
        UISprite gem4Icon = go.transform.FindChild("Gems/Gem4/Sprite").gameObject.GetComponent<UISprite>();

        UISprite NewSign = go.transform.FindChild("NewSign").gameObject.GetComponent<UISprite>();
        if (null != Icon)
        {
            // An id of 0 means nothing is worn: every part is hidden, but BetterSign still decides
            // the NewSign marker for the empty slot.
            if (id == 0)
            {
                Icon.spriteName = "equip_0";
                Icon.gameObject.SetActive(false);
                Kuang.gameObject.SetActive(false);
                EquipLevel.gameObject.SetActive(false);
                StrenthLevel.gameObject.SetActive(false);

                gem1.gameObject.SetActive(false);
                gem1Icon.gameObject.SetActive(false);
                gem2.gameObject.SetActive(false);
                gem2Icon.gameObject.SetActive(false);
                gem3.gameObject.SetActive(false);
                gem3Icon.gameObject.SetActive(false);
                gem4.gameObject.SetActive(false);
                gem4Icon.gameObject.SetActive(false);
                NewSign.gameObject.SetActive(Singleton<GameData>.Instance.equipBagListData.BetterSign(iBodyPartType, id, iRoleCareer, iRoleId));
            }
            else
            {
                Icon.gameObject.SetActive(true);
                // A non-zero id must be a key of m_equipBagListData.
                EquipBagData d = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[id];

                Icon.spriteName = d.strIcon;
                // Frame sprite is chosen by quality, one-based: quality 1 reads
                // itemQualityPicNames[0].
                Kuang.spriteName = Singleton<GameData>.Instance.itemQualityPicNames[d.iQuality - 1];
                Kuang.gameObject.SetActive(true);

                EquipLevel.text = "LV." + d.iLv;
                EquipLevel.gameObject.SetActive(true);
                StrenthLevel.text = "+" + d.iStrenLv;
                StrenthLevel.gameObject.SetActive(true);

                // Holes up to gems.Count are shown, and a hole gets an icon only when its gem
                // value is non-zero and gemIconNames has an entry for it. For gems [5, 0] with one
                // icon name, hole 1 shows that icon, hole 2 shows empty, and holes 3 and 4 are
                // hidden.
                for (int i = 1; i <= 4; i++)
                {
                    UISprite gemHole = go.transform.FindChild("Gems/Gem" + i).GetComponent<UISprite>();
                    if (gemHole != null)
                    {
                        if (i <= d.gems.Count)
                        {
                            gemHole.gameObject.SetActive(true);

                            UISprite gemHoleIcon = go.transform.FindChild("Gems/Gem" + i + "/Sprite").gameObject.GetComponent<UISprite>();
                            if (d.gems[i - 1] != 0 && i <= d.gemIconNames.Count)
                            {
                                gemHoleIcon.spriteName = d.gemIconNames[i - 1];
                                gemHoleIcon.gameObject.SetActive(true);
                            }
                            else
                            {
                                gemHoleIcon.gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            gemHole.gameObject.SetActive(false);
                        }
                    }
                }
                NewSign.gameObject.SetActive(Singleton<GameData>.Instance.equipBagListData.BetterSign(iBodyPartType, id, iRoleCareer, iRoleId));
            }
        }

        // The slot's NewEquipDetail, when present, receives the item id, which is 0 for an empty
        // slot.
        NewEquipDetail nd = go.GetComponent<NewEquipDetail>();
        if (null != nd)
        {
            nd.iEquipmentUId = id;
        }
        // Raised once per slot drawn, so a full hero refresh raises UpdateMainNewSign once for
        // each entry of equipArr.
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMainNewSign);
    }

    public void ShowMercenaryState()
    {
        // State 1 shows Cultivate2Btn and state 2 shows Cultivate1Btn; any other state leaves both
        // as they were. The index math only holds for mercenary roles.
        MercenarySlotInfo mercInfo = MercenaryData.mercSlotInfoList[(int)m_eRoleType - 1];
        GameObject go1 = transform.FindChild("MiddleWidget/MercenaryContainer/Cultivate1Btn").gameObject;
        GameObject go2 = transform.FindChild("MiddleWidget/MercenaryContainer/Cultivate2Btn").gameObject;
        switch (mercInfo.iState)
        {
            case 1:
                go1.SetActive(false);
                go2.SetActive(true);
                break;
            case 2:
                go1.SetActive(true);
                go2.SetActive(false);
                break;
            default:
                break;
        }
    }

    //显示属性
    public void SetAttrVal(RoleType type)
    {
        // Every value starts at -1 and is shown unchanged when its source is missing, so -1 on
        // screen marks an absent attribute or a null data object.
        short level = -1;
        Int32 shangHai = -1;
        Int32 shengMing = -1;
        Int32 moFa = -1;
        Int32 liLiang = -1;
        Int32 zhiLi = -1;
        Int32 zhiHui = -1;
        Int32 tiLi = -1;
        switch (type)
        {
            case RoleType.Hero:
                PlayerData player = Singleton<GameData>.Instance.playerData;
                RoleData role = Singleton<GameData>.Instance.roleData;
                if (player != null)
                {
                    level = player.iLv;
                }
                if (role != null)
                {
                    shangHai = role.iBtScore;
                    // Attribute id 12 feeds HpValue and id 15 feeds MagicValue, the same ids the
                    // mercenary branch matches.
                    shengMing = role.GetAttrValById(12);//生命
                    moFa = role.GetAttrValById(15);
                    liLiang = role.GetAttrValById((int)ATTR.ATTR_STR);//力量
                    zhiLi = role.GetAttrValById((int)ATTR.ATTR_DEX);//智力
                    zhiHui = role.GetAttrValById((int)ATTR.ATTR_INT);//智慧
                    tiLi = role.GetAttrValById((int)ATTR.ATTR_CON);//体力
                }
                break;
            case RoleType.Mercenary1:
            case RoleType.Mercenary2:
            case RoleType.Mercenary3:
                PlayerData player1 = Singleton<GameData>.Instance.playerData;
                // The slot comes from m_eRoleType, and the level shown is the player's own.
                MercenarySlotInfo mercInfo = MercenaryData.mercSlotInfoList[(int)m_eRoleType - 1];
                level = player1.iLv;
                shangHai = mercInfo.btScore;
                // Scans the slot's attribute list: a repeated attrId keeps the last value, and any
                // id not present keeps -1.
                for (int i = 0; i < mercInfo.attrs.Count; ++i)
                {
                    INFO_ATTR d = mercInfo.attrs[i];
                    if (d.attrId == 12)
                    {
                        shengMing = d.attrVal;
                    }
                    else if (d.attrId == 15)
                    {
                        moFa = d.attrVal;
                    }
                    else if (d.attrId == (int)ATTR.ATTR_STR)
                    {
                        liLiang = d.attrVal;
                    }
                    else if (d.attrId == (int)ATTR.ATTR_DEX)
                    {
                        zhiLi = d.attrVal;
                    }
                    else if (d.attrId == (int)ATTR.ATTR_INT)
                    {
                        zhiHui = d.attrVal;
                    }
                    else if (d.attrId == (int)ATTR.ATTR_CON)
                    {
                        tiLi = d.attrVal;
                    }
                }
                break;
            default:
                break;
        }
        LvValue.text = level.ToString();
        DamageValue.text = shangHai.ToString();
        HpValue.text = shengMing.ToString();
        MagicValue.text = moFa.ToString();
        PowerValue.text = liLiang.ToString();
        SmartValue.text = zhiLi.ToString();
        IntelligenceValue.text = zhiHui.ToString();
        PhysicalPowerValue.text = tiLi.ToString();

    }

    //显示技能
    public void ShowSkill()
    {
        // skillnum caps how many of the four slots read real data; slots past it are drawn locked.
        int skillnum = 0;
        MercenarySlotInfo mercInfo = null;
        if (m_eRoleType == RoleType.Hero)
        {
            skillnum = Singleton<GameData>.Instance.skillData.BossSkillGridList.Length;//获取英雄的技能的个数
        }
        else
        {
            mercInfo = MercenaryData.mercSlotInfoList[(int)m_eRoleType - 1];
            skillnum = mercInfo.mercnaryInfo.SkillList.Count;//获取该佣兵的技能个数
        }
        // Each of slots 1..4 ends in one of three looks through iconInt: a positive value is a set
        // skill shown with its icon, 0 is an open but empty slot, and -1 is locked.
        for (int i = 1; i < 5; i++)
        {
            UIButton skillButton = transform.FindChild("BottomWidget/SkillContainer/Skill" + i + "/Icon" + i).GetComponent<UIButton>();
            GameObject skillNull = transform.FindChild("BottomWidget/SkillContainer/Skill" + i + "/IconNull" + i).gameObject;
            GameObject locked1 = transform.FindChild("BottomWidget/SkillContainer/Skill" + i + "/Locked1").gameObject;//主角角技能锁
            GameObject locked2 = transform.FindChild("BottomWidget/SkillContainer/Skill" + i + "/Locked2").gameObject;//佣兵技能锁
            UILabel unlockStarCount = transform.FindChild("BottomWidget/SkillContainer/Skill" + i + "/Locked2/Starcount").GetComponent<UILabel>();

            string iconStr = string.Empty;
            int iconInt = -1;
            string unlockStarStr = string.Empty;
            if (i <= skillnum)
            {
                if (m_eRoleType == RoleType.Hero)//主角
                {
                    //主角技能
                    SkillGrid d = Singleton<GameData>.Instance.skillData.BossSkillGridList[i - 1];
                    bool isOpen = d.isopen;
                    if (isOpen)//表示该技能格子已开
                    {
                        if (d.skillDeatil != null)//表示该技能格子已开且镶嵌了技能
                        {
                            iconInt = d.skillDeatil.skillID;
                            iconStr = d.skillDeatil.skillBase.skillIcon;
                        }
                        else
                        {
                            iconInt = 0;
                        }
                    }
                    else
                    {
                        iconInt = -1;//技能该技能格子未开
                    }
                }
                else
                {
                    //佣兵技能
                    MercSkillInfo d = mercInfo.mercnaryInfo.SkillList[i - 1];
                    // The unlock star count is kept for every mercenary slot but shown only on the
                    // locked overlay.
                    unlockStarStr = d.unlockStar.ToString();
                    if (!d.IsLocked)
                    {
                        if (d.skillBase != null)
                        {
                            iconInt = d.skillBase.skillId;
                            iconStr = d.skillBase.skillIcon;
                        }
                        else
                        {
                            iconInt = 0;
                        }
                    }
                    else
                    {
                        iconInt = -1;
                    }
                }
            }
            else
            {
                iconInt = -1;
            }
            // The sprite is assigned even when the button is hidden, so empty and locked slots get
            // an empty sprite name.
            skillButton.normalSprite = iconStr;
            skillNull.SetActive(false);
            if (iconInt > 0)
            {
                skillButton.gameObject.SetActive(true);
                locked1.SetActive(false);
                locked2.SetActive(false);
            }
            else if (iconInt == 0)
            {
                skillNull.SetActive(true);
                skillButton.gameObject.SetActive(false);
                locked1.SetActive(false);
                locked2.SetActive(false);
            }
            else
            {
                skillButton.gameObject.SetActive(false);
                // Hero slots lock with Locked1, mercenary slots with Locked2 plus the star count.
                // For a mercenary with two skills, slots 3 and 4 show Locked2 with an empty count,
                // because no skill entry fills unlockStarStr.
                if (m_eRoleType == RoleType.Hero)
                {
                    locked1.SetActive(true);
                    locked2.SetActive(false);
                }
                else
                {
                    locked1.SetActive(false);
                    locked2.SetActive(true);
                    unlockStarCount.text = unlockStarStr;
                }
            }
        }

        // A guide start for this window is requested after every skill redraw.
        Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.EquipWindow);
    }
}
