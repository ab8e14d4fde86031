/*
 * Drives the skill screen. SkillWindow owns the choose, detail and upgrade panels, and routes
 * button names and tab changes to them. SkillItem draws one grid slot as locked, empty or filled;
 * its level-up button calls skillData.SkillUp, sends the grid's skill IDs to SkillLogic and raises
 * UpdateSkillGrid. SkillUpgradePanel builds one SkillUpgradeItem per skillInfoDic entry once and
 * refreshes those items by index afterwards. An item's upgrade button calls back into the panel,
 * which opens SkillUpgradeDetail. The panel and the detail view listen for SkillUpgradeSuccess
 * only while enabled, and redraw when it fires.
 */
using Assets.Scripts.R2Core;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using OBRANOR.Config;
using R2Common;
using LanveTo;


/// <summary>
/// One slot of a skill grid. UpdateUI must run before any click is handled, because the handlers
/// read the Curtype and curSkillgrid values that it stores.
/// </summary>
public class SkillItem : MonoBehaviour
{

    public GameObject Normqal;
    public GameObject None, Locked;
    public UILabel SkillName;
    public UISprite SkillICon;
    public UILabel SkillDes;
    public UIButton SkillUpBtn;
    public UILabel MPLable;
    public GameObject IsFirstIcon;
    public UILabel NoneSkillLable;
    public UILabel LockedSkillLable;
    public UILabel indexlable;
    public GameObject IcObj;
    public UILabel lvLable;

    private SkillGridType Curtype;
    private SkillGrid curSkillgrid;

    /// <summary>
    /// Clicking the empty-slot object opens the choose panel for the window's current tab. Clicking
    /// the icon opens the detail panel for this slot's skill.
    /// </summary>
    void Awake()
    {

        UIEventListener.Get(None).onClick = AddSkill;
        UIEventListener.Get(IcObj).onClick = OnIconClick;
        EventDelegate.Add(SkillUpBtn.onClick, OnUpBtnClick);
    }
    void OnIconClick(GameObject go)
    {
        Singleton<UIManager>.Instance.getWindow <SkillWindow>().ShowSkillDeatilWind(curSkillgrid.skillDeatil);
    }

    /// <summary>
    /// Applies the level-up locally first, then reads the updated grid list back from skillData, so
    /// the server request carries the new order.
    /// </summary>
    void OnUpBtnClick() {
        Singleton<GameData>.Instance.skillData.SkillUp(Curtype, curSkillgrid.index);
        SkillGrid[] grids = Singleton<GameData>.Instance.skillData.GetSkillGridList(Curtype);
        // Empty slots are skipped, so the list holds only filled slots in grid order. For example,
        // grids [101, empty, 205] send {101, 205}.
        List<short> skilllist = new List<short>(0);
        for (int i = 0; i < grids.Length; i++)
        {
            if (grids[i].skillDeatil != null)
            {
                skilllist.Add((short)(grids[i].skillDeatil.skillID));
            }
        }
        Singleton<SkillLogic>.Instance.RequestSkillAdjust(skilllist, Curtype);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSkillGrid,Curtype);
    }

    private void AddSkill(GameObject go)
    {
        Singleton<UIManager>.Instance.getWindow<SkillWindow>().ShowChoseSkillPanel();
    }

    /// <summary>
    /// Stores the slot and type for the click handlers, then chooses the visual state and fills the
    /// labels only when a skill is present.
    /// </summary>
    public void UpdateUI(SkillGridType type, SkillGrid skill)
    {
        Curtype = type;
        curSkillgrid = skill;
        indexlable.text = (skill.index + 1).ToString();
        // Exactly one state object is active: Locked when the slot is closed, None when it is open
        // but empty, and Normqal when it is open and filled.
        Locked.SetActive(!skill.isopen) ;
        None.SetActive(skill.isopen && skill.skillDeatil == null);
        Normqal.SetActive(skill.isopen && skill.skillDeatil != null);
        NoneSkillLable.text = LanguageRead.TextById("Basic_250");
        // The lock text comes from the function-enable row keyed by SkillFuncOpenID at this slot's
        // index. It is looked up even for open slots, so every index needs a matching entry.
        OBRANOR.Config.R2CfgFuncEnable cfg = R2ConfigBase<int, R2CfgFuncEnable>.dataMap.Get(Singleton<GameData>.Instance.skillData.SkillFuncOpenID[skill.index]);
        LockedSkillLable.text = LanguageRead.TextById(cfg.disableTip);
        if (skill.isopen && skill.skillDeatil != null)
        {
            SkillName.text = LanguageRead.TextById(skill.skillDeatil.skillBase.lanNameID);
            // Level 0 is shown and looked up as level 1, so a skill that was never levelled still
            // finds a config row.
            int lv = (skill.skillDeatil.level == 0 ? 1 : skill.skillDeatil.level);
            lvLable.text = "LV" + lv;
            // The level row key is skillID*100 + level. For example, skill 23 at level 4 uses row
            // 2304.
            OBRANOR.Config.R2CfgSkillLevel skilllvl = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSkillLevel>.dataMap.Get(skill.skillDeatil.skillID * 100 + lv);
            SkillDes.text = LanguageRead.TextById(skilllvl.lanDescID);
            // MP values above 1, or exactly 0, print as they are. Values in (0, 1] print as
            // percentages, so 0.15 becomes "MP:15%" and 30 becomes "MP:30".
            MPLable.text = string.Format("MP:{0}", skilllvl.mp > 1f || skilllvl.mp == 0 ? skilllvl.mp.ToString() : skilllvl.mp * 100f + "%");
            SkillICon.spriteName = skill.skillDeatil.skillBase.skillIcon;
            // Slot 0 shows the first-skill marker instead of the level-up button, so it cannot be
            // moved up.
            SkillUpBtn.gameObject.SetActive(skill.index != 0);
            IsFirstIcon.SetActive(skill.index == 0);
        }
    }
}

/// <summary>
/// Side-by-side view of a skill's current and next level, with an experience cost line. Once no
/// next-level row exists, it switches to MaxLvStyle.
/// </summary>
public class SkillUpgradeDetail : MonoBehaviour
{
    public UILabel CurSkllName;
    public UILabel CurSkillLv;
    public UILabel CurSkillMP;
    public UILabel CurSkilldes;
    public UISprite curSkillIcon;
    public UILabel NextSkllName;
    public UILabel NextSkillLv;
    public UILabel NextSkillMP;
    public UILabel NextSkilldes;
    public UISprite NextSkillIcon;
    public UILabel ExpLable;
    public UIButton CloseBtn;
    public UIButton UpgradeBtn;
    public SkillInfo_detail mskill;
    public GameObject NormalStyle;
    public GameObject MaxLvStyle; 
    void Awake()
    {
        EventDelegate.Add(UpgradeBtn.onClick, OnUpgradeClick);
        EventDelegate.Add(CloseBtn.onClick, OnCloseClick);
    }

    /// <summary>
    /// Listens only while visible. When an upgrade succeeds, it redraws from the same mskill
    /// object, so it reflects whatever level that object now holds.
    /// </summary>
    void OnEnable()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.SkillUpgradeSuccess, OnSkillUpgradeSuccess);
    }

    void OnSkillUpgradeSuccess(params object[] par)
    {
        Show(mskill);
    }
    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.SkillUpgradeSuccess, OnSkillUpgradeSuccess);
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.SkillUpgradeSuccess, OnSkillUpgradeSuccess);
    }

    /// <summary>
    /// Sends only the request. The view changes when SkillUpgradeSuccess arrives.
    /// </summary>
    void OnUpgradeClick()
    {
        Singleton<SkillLogic>.Instance.RequestSkillUpgrade(mskill.skillID);
    }

    void OnCloseClick()
    {
        this.gameObject.SetActive(false);
    }

    public void Show(SkillInfo_detail skill)
    {
        mskill = skill;        
        this.gameObject.SetActive(true);          
        curSkillIcon.spriteName = skill.skillBase.skillIcon;
        CurSkillLv.text = "LV." + skill.level;
        CurSkllName.text = LanguageRead.TextById(skill.skillBase.lanNameID);

        // As in the list items, level 0 falls back to the level 1 row so the MP and description
        // still resolve.
        OBRANOR.Config.R2CfgSkillLevel cfgLevel = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSkillLevel>.dataMap.Get(skill.skillBase.skillId * 100 + Mathf.Max(1, skill.level));
        CurSkillMP.text = "MP:" + cfgLevel.mp;
        CurSkilldes.text = LanguageRead.TextById(cfgLevel.lanDescID);
        OBRANOR.Config.R2CfgSkillLevel cfg;
        // The next level is found by key skillId*100 + level + 1, for example 2305 after 2304. A
        // missing key means the skill is at its highest level.
        if (OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSkillLevel>.dataMap.TryGetValue(skill.skillBase.skillId * 100 + skill.level + 1, out cfg))
        {
            NormalStyle.SetActive(true);
            MaxLvStyle.SetActive(false);
            NextSkillIcon.spriteName = skill.skillBase.skillIcon;
            NextSkillLv.text = "LV." + (skill.level + 1);
            NextSkllName.text = LanguageRead.TextById(skill.skillBase.lanNameID);
            NextSkillMP.text = "MP:" + (cfg.mp > 1f || cfg.mp == 0 ? cfg.mp.ToString() : cfg.mp * 100f + "%");
            NextSkilldes.text = LanguageRead.TextById(cfg.lanDescID);
            // The experience count turns red when the player has less SkillExp than the current
            // level's resUpgrade, and green otherwise.
            R2Color color = Singleton<GameData>.Instance.playerData.SkillExp<cfgLevel.resUpgrade? R2Color.red : R2Color.green;
            var val = ColorUtil.SetTextColor(Singleton<GameData>.Instance.playerData.SkillExp.ToString(), color);
            ExpLable.gameObject.SetActive(true);
            this.ExpLable.text = LanguageRead.TextById("skillupgrade1004",  val, cfgLevel.resUpgrade);
        }
        else {
            ExpLable.gameObject.SetActive(false);
            NormalStyle.SetActive(false);
            MaxLvStyle.SetActive(true);
        }
    }
}

/// <summary>
/// One row in the upgrade list. Skills whose openLv is above the player's level are drawn with the
/// lock overlay and no level label.
/// </summary>
public class SkillUpgradeItem : MonoBehaviour {
    public GameObject LockGo;
    public UILabel LockedLable;
    public UILabel SkillName;
    public UILabel MP;
    public UILabel DesLable;
    public UILabel Lv;
    public UISprite skillIcon;
    public SkillInfo_detail CurskillInfo;
    public GameObject IcObj;
    public UIButton UpgradeBtn;

    /// <summary>
    /// Set by SkillUpgradePanel before Show. The upgrade button invokes it with curskill, whether
    /// or not the skill is locked.
    /// </summary>
    public System.Action<SkillInfo_detail> callback;
    private SkillInfo_detail curskill;
    void Awake() {
        UIEventListener.Get(this.IcObj).onClick = OnIconClick;
        EventDelegate.Add(UpgradeBtn.onClick, UpgradeBtnClick);
    }
    void UpgradeBtnClick() {
        callback(curskill);
    }
    void OnIconClick(GameObject go) {
        Singleton<UIManager>.Instance.getWindow<SkillWindow>().ShowSkillDeatilWind(CurskillInfo);
    }

    public void Show(SkillInfo_detail skill) {
        curskill = skill;
        // The skill is locked when its openLv is above the player's current iLv. For example,
        // openLv 30 with player level 25 is locked.
        bool isLocked = skill.skillBase.openLv > Singleton<GameData>.Instance.playerData.iLv;
        LockedLable.text = LanguageRead.TextById(skill.skillBase.lanTextID);
        LockGo.SetActive(isLocked);
        Lv.gameObject.SetActive(!isLocked);
        SkillName.text = LanguageRead.TextById(skill.skillBase.lanNameID);

        OBRANOR.Config.R2CfgSkillLevel cfgLevel = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSkillLevel>.dataMap.Get(skill.skillID * 100 + Mathf.Max(1, skill.level));
        MP.text = string.Format("MP:{0}", cfgLevel.mp > 1f || cfgLevel.mp == 0 ? cfgLevel.mp.ToString() : cfgLevel.mp * 100f + "%");
        DesLable.text = LanguageRead.TextById(cfgLevel.lanDescID);
        Lv.text = "LV." + skill.level;
        skillIcon.spriteName = skill.skillBase.skillIcon;
        if (!isLocked)
        {
            // The icon click uses CurskillInfo, which only changes for unlocked skills. A locked
            // skill therefore keeps whatever the field held before.
            CurskillInfo = skill;
        }
    }       
}

/// <summary>
/// Upgrade list screen. The header shows the specialization level and its attribute bonus, and the
/// grid holds one item per entry in skillInfoDic.
/// </summary>
public class SkillUpgradePanel : MonoBehaviour {
    public UILabel SKillHLv;
    public UILabel SkillHDes;
    public GameObject prefab;
    public UIGrid grid;
    public SkillUpgradeDetail upgradeDeatil;
    public UIButton CloseBtn;

    /// <summary>
    /// Filled on the first Show only. Later shows reuse these items, pairing item i with
    /// skillInfoDic[i].
    /// </summary>
    private List<SkillUpgradeItem> skillItemList = new List<SkillUpgradeItem>();

    void Awake() {
        EventDelegate.Add(CloseBtn.onClick, OncloseClick);
    }

    void OnEnable()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.SkillUpgradeSuccess, OnSkillUpgradeSuccess);
    }

    void OnSkillUpgradeSuccess(params object[] par)
    {
        UpdateList();
    }
    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.SkillUpgradeSuccess, OnSkillUpgradeSuccess);
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.SkillUpgradeSuccess, OnSkillUpgradeSuccess);
    }
       
    void OncloseClick()
    {
        this.gameObject.SetActive(false);
    }
    
    public void Show()
    {
        this.gameObject.SetActive(true);
        SKillHLv.text = "LV." + Singleton<GameData>.Instance.skillData.skillSpecLv;
        // The specialization row key is career*1000 + specLv, with level 0 treated as 1. For
        // example, career 2 at specLv 7 uses row 2007.
        var cfgkey = Singleton<GameData>.Instance.playerData.iCareer * 1000 + Mathf.Max(1, Singleton<GameData>.Instance.skillData.skillSpecLv);
        OBRANOR.Config.R2CfgSkillSpecLv cfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSkillSpecLv>.dataMap.Get(cfgkey);
        if (cfg != null)
        {
            // attrPercent is scaled by 100 for display, so 0.05 shows as 5. Only the first
            // attribute ID is named.
            SkillHDes.text = LanguageRead.TextById("skillupgrade1003", ((cfg.attrPercent) * 100f), LanguageRead.TextById(AttrData.GetAttName((AttrEnum)cfg.attrIds[0])));
        }       
        // Items are created only while the list is empty. After that, Show just refreshes them.
        if (skillItemList.Count == 0)
        {
            for (int i = 0; i < Singleton<GameData>.Instance.skillData.skillInfoDic.Count; i++)
            {
                SkillUpgradeItem item = GameObjectTools.InstantiateToPoint(this.prefab, this.grid.transform).GetComponent<SkillUpgradeItem>();
                item.gameObject.SetActive(true);
                item.callback = UpgradeCallback;
                item.Show(Singleton<GameData>.Instance.skillData.skillInfoDic[i]);
                skillItemList.Add(item);
            }
            grid.Reposition();
        }
        else { UpdateList(); }
    }

    /// <summary>
    /// Redraws each existing item from skillInfoDic at the same index. Entries added after the
    /// first build get no item.
    /// </summary>
    private void UpdateList()
    {
        for (int i = 0, length = skillItemList.Count; i < length; i++)
        {
            skillItemList[i].Show(Singleton<GameData>.Instance.skillData.skillInfoDic[i]);
        }
    }
    void UpgradeCallback(SkillInfo_detail obj) {       
        upgradeDeatil.Show(obj);
    }
}

/// <summary>
/// Root skill window. It holds the current grid tab and opens the three child panels on request.
/// </summary>
public class SkillWindow : WindowBase {
    public SkillChosePanel chosePanel;
    public SkillDetailPanel detailPanel;
    public SkillUpgradePanel upgradePanel; 
    private SkillGridType mcurrGridType;

    public SkillGridType currGridType
    {
        get { return mcurrGridType; }

        // The tab description is reloaded only when the type actually changes. Setting the same
        // tab again does nothing.
        set{
            if (mcurrGridType != value)
            {
                mcurrGridType = value;
                ChangeTabDes();
            }
        }
    }

    private void ChangeTabDes()
    {
        // Grid type values map to TabDesIdList by subtracting 1, so the type with value 1 uses
        // entry 0.
        int index = (byte)mcurrGridType - 1;
        TabDesLable.text = LanguageRead.TextById(Singleton<GameData>.Instance.skillData.TabDesIdList[index]);
    }

    public UILabel TabDesLable;
    //按钮响应函数
    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);       
        switch (go.name)
        {
            case "ErsetzenBtn":            
             
                ShowChoseSkillPanel();              
                break;
            case "UpgradeBtn":
                // When ShowFuncEnableTip returns true, the upgrade panel is not opened.
                if (GameLogic.ShowFuncEnableTip(5031, false)) { return; }				

                ShowUpgradePanel();
                break;
        }
    }

    public void ShowChoseSkillPanel() {
        chosePanel.Show(currGridType);
    }

    public void ShowSkillDeatilWind(SkillInfo_detail skill)
    { 
        detailPanel.Show(skill);

    }

    public void ShowUpgradePanel()
    { 
        upgradePanel.Show();
    }
}
