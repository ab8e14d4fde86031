/*
 * Fills a mercenary detail panel from a MercenaryInfo: icon, name, career, stars, fighting state,
 * HP/MP, six core attributes and skill icons. Attribute values are looked up by id in the
 * mercenary's slot attrs. Button handlers wired in Awake open the more-attributes, star-up and
 * skill panels for the same mercenary. An UpdateMercStarUp event received while enabled redraws
 * the panel. Stars lights the first N star sprites.
 */
using UnityEngine;
using Assets.Scripts.R2Core;
using OBRANOR.Config;
using LanveTo;
using System;

public class Stars : MonoBehaviour {
    public UISprite[] Foregrounds;

    //显示星级
    public void Show(int value) {
        // Enables the first value sprites and disables the rest. For example, value 3 with five
        // sprites enables 0–2. A value of 0 or less shows none, and a value above the array length
        // shows all.
        for (int i = 0; i < Foregrounds.Length; i++) {
            if (i< value) {
                Foregrounds[i].enabled = true;
            }else {
                Foregrounds[i].enabled = false;
            }
        }
    }

}

public class UIMercenaryDetail : MonoBehaviour {
    public UISprite Icon;
    public UILabel Name;
    public UILabel Force;
    public UILabel HP;
    public UILabel MP;
    public UILabel Lv;
    /// <summary>
    /// 更多按钮
    /// </summary>
    public UIButton MoreBtn;
    /// <summary>
    /// 技能按钮
    /// </summary>
    public UIButton SkillBtn;

    /// <summary>
    /// 升星按钮
    /// </summary>
    public UIButton starUpBtn;

    /// <summary>
    /// 职业图切换
    /// </summary>
    public SpriteSwitch career;

    /// <summary>
    /// 出战状态切换
    /// </summary>
    public SpriteSwitch state;

    /// <summary>
    /// 星级显示
    /// </summary>
    public Stars stars;
    public Action<INFO_MERCENARY> Callback;
    

    public UIButton CloseBtn;
    public MercenaryAtt[] Attlist;
    private MercSkillWindow mercSkillWindow;
    /// <summary>
    /// 佣兵技能列表
    /// </summary>
    public MercSkillIconItem[] mercSkills;
    /// <summary>
    /// 佣兵升星对象
    /// </summary>
    public MercStarup mercStarupPanel;

    public MercDetail_MoreAtt moreattr;
    private MercenaryInfo m_merc;
    /// <summary>
    /// Cached own transform, used as the parent of the skill window that is loaded on first use.
    /// </summary>
    Transform mtran;
    void Awake() 
    {
        EventDelegate.Add(CloseBtn.onClick, OnClose);
        EventDelegate.Add(SkillBtn.onClick, OnSkillBtnClick);
        EventDelegate.Add(starUpBtn.onClick, OnStarupClick);
        EventDelegate.Add(MoreBtn.onClick, OnMoreClick);
        mtran = transform;
    }

    public void OnEnable() {
        // Registration follows the enabled state, so star-up events redraw only a visible panel.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMercStarUp, MercstarUpHandel);
    }

    public void OnDisable() {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercStarUp, MercstarUpHandel);
    }

    public void OnDestroy() {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercStarUp, MercstarUpHandel);
    }

    /// <summary>
    /// 看不同佣兵对应的详细信息
    /// </summary>
    /// <param name="par"></param>
    private void MercstarUpHandel(params object[] par) {
        // Redraws with the stored mercenary so that the new star count and values appear.
        Show(m_merc);
    }
    /// <summary>
    /// 查看更多属性
    /// </summary>
    private void OnMoreClick() {
        moreattr.Show(m_merc.mercenarySlotInfo);
    }
    /// <summary>
    /// 打开升星界面
    /// </summary>
    void OnStarupClick() {
        mercStarupPanel.Show(m_merc);
    }
    /// <summary>
    /// 打开技能界面
    /// </summary>
    void OnSkillBtnClick() {
        // On the first click the skill window prefab is instantiated and parented under this panel
        // at unit scale, 27 units below its origin. Later clicks reuse the same window.
        if (mercSkillWindow == null) {
            Singleton<AssetCacheMgr>.Instance.LoadInstance<GameObject>("Prefabs/MercSkill.prefab", (c) => {
                mercSkillWindow = c.GetComponent<MercSkillWindow>();
                c.transform.parent = mtran;
                c.transform.localScale = Vector3.one;
                c.transform.localPosition = new Vector3(0,-27,0);
                mercSkillWindow.Show(m_merc);
            });
        }else {
            mercSkillWindow.Show(m_merc);
        }
    }
    void OnClose() {
        // Closing also hides the more-attributes panel that OnMoreClick opens.
        gameObject.SetActive(false);
        moreattr.gameObject.SetActive(false);
    }

    public void Show(MercenaryInfo merc) {
        gameObject.SetActive(true);
        m_merc = merc;
        R2CfgMercenary mercConfig = merc.mercBase;
        //显示佣兵静态配置数据
        Icon.spriteName = mercConfig.icon;
        Name.text = LanguageRead.TextById(mercConfig.lanNameID);
        // The level shown is the player's level from GameData, not a value taken from merc.
        Lv.text = "LV." + Singleton<GameData>.Instance.playerData.iLv;
        career.ChangeSprite(mercConfig.career);

        //战斗力
        Force.text = merc.mercenarySlotInfo.btScore.ToString();
        //星级显示
        stars.Show(merc.curstar);
        //参战状态
        state.ChangeSprite(merc.mercenarySlotInfo.Isfighting ? 1 : 2);
        //HP:1500 MP:300
        HP.text = "HP:" + GetAttValue(AttrEnum.ATTR_MAXHP);
        // Like HP above, MP comes from GetAttValue, so an attribute missing from attrs shows as 0.
        MP.text = "MP:" + GetAttValue(AttrEnum.ATTR_MAXMP);

        //攻防生智
        //ATT   STR  AGI  INT  STA  DEF
        //24-30 125  80   90   26   12
        UpdateAllAtt();

        // UpdateSkill pairs mercSkills[i] with SkillList[i], so SkillList must hold at least as
        // many entries as there are skill icons.
        UpdateSkill(merc);
    }

    private void UpdateSkill(MercenaryInfo merc) {
        for (int i = 0; i < mercSkills.Length; i++) {
            mercSkills[i].Show(merc.SkillList[i]);
        }
    }
    /// <summary>
    /// 更新所有属性
    /// </summary>
    void UpdateAllAtt() {
        // attlist[i] is shown by Attlist[i], so this order must match the widgets and Attlist
        // needs at least six entries.
        AttrEnum[] attlist = { AttrEnum.ATTR_ATT, AttrEnum.ATTR_STR, AttrEnum.ATTR_AGI, AttrEnum.ATTR_INT, AttrEnum.ATTR_STA, AttrEnum.ATTR_ARM };
        for (int i = 0; i < attlist.Length; i++) {
            UpdateAtt(attlist[i], Attlist[i]);
        }
    }

    /// <summary>
    /// 更新单个属性
    /// </summary>
    void UpdateAtt(AttrEnum attrenum, MercenaryAtt attr) {
        string value;
        if (attrenum == AttrEnum.ATTR_ATT) {
            // Attack is shown as a min-max range built from two separate attributes, so 24 and 30
            // give "24-30".
            int mi = GetAttValue(AttrEnum.ATTR_ATT_MIN);
            int max = GetAttValue(AttrEnum.ATTR_ATT_MAX);
            value = mi + "-" + max;
        } else {
            value = GetAttValue(attrenum).ToString();
        }
        attr.Show(attrenum, value);
    }

    private int GetAttValue(AttrEnum attrenum) {
        int attrval = 0;
        // Scans the slot attrs for the first entry whose byte id equals the enum value. It returns
        // 0 when none matches.
        for (int i = 0; i < m_merc.mercenarySlotInfo.attrs.Count; i++) {
            if (m_merc.mercenarySlotInfo.attrs[i].attrId == (byte)attrenum) {
                attrval = m_merc.mercenarySlotInfo.attrs[i].attrVal;
                break;
            }
        }
        return attrval;
    }
}
