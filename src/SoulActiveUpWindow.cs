/*
 * Drives one equipment soul panel for a single body part. It switches between activate,
 * star-upgrade and advance views based on the part's soul level and double-attribute flag, both
 * read from GameData. Each view fills its labels from the R2CfgSoul row at part type times 100
 * plus level and caches affordability flags. buttonEventBase checks those flags before sending a
 * request through EquipLogic and recording which operation was sent. On the UpdateSoul event the
 * view is rebuilt, and ShowActiveUpgradeSuccessUI picks the activation or upgrade success overlay
 * from the new level and that recorded operation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using R2;
using OBRANOR.Config;

public class SoulActiveUpWindow : WindowBase 
{
	#region 激活界面

	public GameObject m_OActive;

    public UILabel m_OLabel1_1;
    public UILabel m_OLabel1_2;
    public UILabel m_OLabel1_3;

    public UILabel m_OLabel2_1;
    public UILabel m_OLabel2_2;
    public UILabel m_OLabel2_3;

    public GameObject m_OCover;
    public UILabel m_OLabel3;

    public UISprite m_OIcon;
    public UILabel m_OStarNum;
    public UILabel m_OEquipSoulNum;
    public UILabel m_OJinbiNum;

    #endregion

	#region 激活成功界面

    public GameObject m_OActiveSuccess;

    public UISprite m_OActiveSuccessIcon;

    public GameObject m_OActiveSuccess_star;
    public UILabel m_OActiveSuccess_starNum;

    public GameObject m_OActiveSuccess_ziBg1;
    public UILabel m_OActiveSuccessLabel1_1;
    public UILabel m_OActiveSuccessLabel1_2;
    public UILabel m_OActiveSuccessLabel1_3;

    public GameObject m_OActiveSuccess_ziBg2;
    public UILabel m_OActiveSuccessLabel2_1;
    public UILabel m_OActiveSuccessLabel2_2;
    public UILabel m_OActiveSuccessLabel2_3;

    public GameObject m_OActiveSuccessTip;

    #endregion

	#region 升星界面

    public GameObject m_OUpgrade;

    public UILabel m_OLabel1_1_Upgrade;
    public UILabel m_OLabel1_2_Upgrade;
    public UILabel m_OLabel1_3_Upgrade;

    public UILabel m_OLabel2_1_Upgrade;
    public UILabel m_OLabel2_2_Upgrade;
    public UILabel m_OLabel2_3_Upgrade;

    public GameObject m_OCover_Upgrade;
    public UILabel m_OLabel3_Upgrade;

    public GameObject m_OStar_Upgrade;
    public UISprite m_OIcon_Upgrade;
    public UILabel m_OStarNum_Upgrade;
    public UILabel m_OEquipSoulNum_Upgrade;
    public UILabel m_OJinbiNum_Upgrade;

    public UILabel m_OBtnLabel_Upgrade;

    #endregion

	#region 升星成功界面

    public GameObject m_OUpgradeSuccess;

    public UISprite m_OUpgradeSuccessIcon;

    public GameObject m_OUpgradeSuccess_star;
    public UILabel m_OUpgradeSuccess_starNum;

    public GameObject m_OUpgradeSuccess_ziBg1;
    public UILabel m_OUpgradeSuccessLabel1_1;
    public UILabel m_OUpgradeSuccessLabel1_2;
    public UILabel m_OUpgradeSuccessLabel1_3;

    public GameObject m_OUpgradeSuccess_ziBg2;
    public UILabel m_OUpgradeSuccessLabel2_1;
    public UILabel m_OUpgradeSuccessLabel2_2;
    public UILabel m_OUpgradeSuccessLabel2_3;

    #endregion

	#region 突破界面

    public GameObject m_OAdvance;

    public UILabel m_OLabel1_1_Advance;
    public UILabel m_OLabel1_2_Advance;
    public UILabel m_OLabel1_3_Advance;

    public UILabel m_OLabel2_1_Advance;
    public UILabel m_OLabel2_2_Advance;
    public UILabel m_OLabel2_3_Advance;


    public GameObject m_OStar_Advance;
    public UISprite m_OIcon_Advance;

    public UILabel m_OStarNum_Advance;
    public UILabel m_OEquipSoulNum_Advance;

    public UISprite m_OItemIcon_Advance;
    public UILabel m_OItemNum_Advance;

    #endregion

    /// <summary>
    /// Body part whose soul this window shows. It is cast to byte as the key into the soul list and
    /// as the request argument, and to int for config ids.
    /// </summary>
    private ItemBodyPartType m_OPartType;

    /// <summary>
    /// Whether enough soul items are held for the cost shown. It is rewritten by whichever of the
    /// activate or upgrade views was built last and read by those two buttons.
    /// </summary>
    private bool m_bSoulNumSign;
    /// <summary>
    /// Whether enough gold is held for the cost shown. It is set alongside the soul-item flag by
    /// the activate and upgrade views.
    /// </summary>
    private bool m_bJinbiNumSign;

    /// <summary>
    /// Item id required by the advance view, saved so the advance button's shortage tip can name
    /// the item.
    /// </summary>
    private int m_bItem_ID;
    /// <summary>
    /// Whether enough of that advance item is held; only ShowAdvanceUI sets it.
    /// </summary>
    private bool m_bItemNumSign;

    /// <summary>
    /// Highest star level, taken as the SoulRes row count minus one. The upgrade view treats a
    /// level at or above it as maxed.
    /// </summary>
    private int m_iMaxXinNum;

    /// <summary>
    /// Set only by ShowUpgradeUI. While true, the upgrade button shows a tip instead of sending,
    /// and ShowXinxin drops the next-star marker.
    /// </summary>
    private bool m_bMaxXinSign;

    /// <summary>
    /// Level at which a single-attribute soul stops upgrading and shows the advance view. It is the
    /// first SoulRes row with toGrade above zero, or 0 when no row in range qualifies.
    /// </summary>
    private int m_iTupoStarNum;

    /// <summary>
    /// Recorded only after a request is sent. ShowActiveUpgradeSuccessUI reads the value 3 to treat
    /// a finished advance as an activation.
    /// </summary>
    private int m_iOperation;  // 1:激活   2:升星    3:突破

    static System.Action<bool> jh;
    static System.Action<bool> ji;

    /// <summary>
    /// Scans SoulRes rows 0 through m_iMaxXinNum - 1 for the first row with toGrade above zero.
    /// Example: with 11 rows the max is 10; if rows 0 to 4 have toGrade 0 and row 5 has 1,
    /// m_iTupoStarNum becomes 5. The last row is never checked.
    /// </summary>
    void Awake()
    {
        m_iTupoStarNum = 0;

        m_iMaxXinNum = R2CfgSoulRes.dataMap.Count - 1;

        for (int i = 0; i < m_iMaxXinNum; i++)
        {
            R2CfgSoulRes soulRes = R2CfgSoulRes.dataMap.Get(i);

            if (soulRes.toGrade > 0)
            {
                m_iTupoStarNum = i;
                break;
            }
        }
    }

    /// <summary>
    /// ShowUI here reads m_OPartType, so SetPartType must have run first, or the enum default 0 is
    /// used. Both success overlays start hidden so only the chosen main view shows before the guide
    /// begins.
    /// </summary>
    void Start()
    {
        ShowUI();
        
        HideActiveSuccessUI();
        HideUpgradeSuccessUI();

        Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.SoulActiveUpWindow);
    }

    /// <summary>
    /// Subscribes while enabled so soul changes refresh the view. OnDisable and doDestroy remove
    /// the same handler.
    /// </summary>
    void OnEnable()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateSoul, UpdateUIHandel);
    }


    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSoul, UpdateUIHandel);
    }

    public override void doDestroy()
    {
        base.doDestroy();

        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSoul, UpdateUIHandel);
    }

    #region EventManager

    /// <summary>
    /// Runs on every UpdateSoul event, not only those following this window's buttons. Any update
    /// leaving the level at 1 or more therefore also brings up a success overlay. ShowUI runs first
    /// so the views and cached flags match the new data.
    /// </summary>
    void UpdateUIHandel(params object[] par)
    {
        // 更新激活或者升级 界面
        ShowUI();
        // 更新升级激活成功 界面
        ShowActiveUpgradeSuccessUI();
    }

    #endregion
    #region 基础操作

    /// <summary>
    /// Dispatches on the clicked object's name. Action buttons test the flags cached by the last
    /// Show call in a fixed order: max level, then soul items, then gold for activate and upgrade,
    /// and only the item for advance. A request is sent only when all pass, and m_iOperation is
    /// then recorded.
    /// </summary>
    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);

        string btnName = go.name;

        if (btnName == "ActiveSoulBtn")
        {
            // Soul-item shortage is checked before gold, so a player short on both sees only the
            // item tip.
            if (!m_bSoulNumSign)
            {
                string tipTxt = LanguageRead.TextById("tips1003");
                string itemTxt = LanguageRead.TextById(R2CfgItem.dataMap.Get(GameData.soulID).lanNameID);

                string mes = string.Format(tipTxt, itemTxt);
                TipsManager.Instance.ShowTips(mes);
            }
            else if (!m_bJinbiNumSign)
            {
                Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(ConfirmBoxID.SoulActiveUp1, LanguageRead.TextById("dialog1002"), LanguageRead.TextById("dialog1004"), delegate(bool ok)
                    {
                        if (ok)
                        {

                        }
                    });
            }
            else
            {
                // Activation and upgrade send the same request; only the recorded operation
                // differs.
                Singleton<EquipLogic>.Instance.SendSoulUpdate((byte)m_OPartType);
                m_iOperation = 1;
            }
        }
        else if (btnName == "ActiveSuccessBgBtn")
        {
            // Clicks on the activation success background are ignored until the tip appears, which
            // the coroutine delays by one second.
            if (!m_OActiveSuccessTip.activeSelf) return;

            HideActiveSuccessUI();
        }
        else if (btnName == "UpgradeSoulBtn")
        {
            // The max-level check comes first. Its flag reflects the last time the upgrade view
            // was built.
            if (m_bMaxXinSign)
            {
                TipsManager.Instance.ShowTips(LanguageRead.TextById("err1222"));
            }
            else if (!m_bSoulNumSign)
            {
                string tipTxt = LanguageRead.TextById("tips1003");
                string itemTxt = LanguageRead.TextById(R2CfgItem.dataMap.Get(GameData.soulID).lanNameID);

                string mes = string.Format(tipTxt, itemTxt);
                TipsManager.Instance.ShowTips(mes);
            }
            else if (!m_bJinbiNumSign)
            {
                Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(ConfirmBoxID.SoulActiveUp2, LanguageRead.TextById("dialog1002"), LanguageRead.TextById("dialog1004"), delegate(bool ok)
                    {
                        if (ok)
                        {

                        }
                    });
            }
            else
            {
                Singleton<EquipLogic>.Instance.SendSoulUpdate((byte)m_OPartType);
                m_iOperation = 2;
            }
        }
        else if (btnName == "UpgradeSuccessBgBtn")
        {
            HideUpgradeSuccessUI();
        }
        else if (btnName == "AdvanceSoulBtn")
        {
            // Advance costs only the item saved by ShowAdvanceUI; gold is not checked.
            if (!m_bItemNumSign)
            {
                string tipTxt = LanguageRead.TextById("tips1003");
                string itemTxt = LanguageRead.TextById(R2CfgItem.dataMap.Get(m_bItem_ID).lanNameID);

                string mes = string.Format(tipTxt, itemTxt);
                TipsManager.Instance.ShowTips(mes);
            }
            else
            {
                Singleton<EquipLogic>.Instance.SendSoulAdvance((byte)m_OPartType);
                m_iOperation = 3;
            }
        }
    }

    #endregion
    #region 当前界面各种类型

    /// <summary>
    /// Setting the part type does not redraw anything; the next ShowUI call uses it.
    /// </summary>
    public void SetPartType(ItemBodyPartType type)
    {
        m_OPartType = type;
    }

    /// <summary>
    /// No data or level 0 shows activation, and double-attribute souls always show upgrade.
    /// Single-attribute souls show upgrade below m_iTupoStarNum and advance exactly at it. Example
    /// with m_iTupoStarNum 5: lv 3 single shows upgrade, lv 5 single shows advance, lv 7 double
    /// shows upgrade. A single-attribute level above m_iTupoStarNum matches no branch and leaves
    /// the panels as they were.
    /// </summary>
    void ShowUI()
    {
        EquipSoulData data = null;

        if (Singleton<GameData>.Instance.equipSoulListData.IsEquipSoulByBodyId((byte)m_OPartType))
        {
            data = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData[(byte)m_OPartType];
        }

        bool activeSign = false;

        if (data == null)
        {
            activeSign = false;
        }
        else
        {
            if (data.lv == 0)
            {
                activeSign = false;
            }
            else
            {
                activeSign = true;
            }
        }

        if (activeSign)
        {
            if (data.isDoubleAttr == 1)
            {
                ShowUpgradeUI();
            }
            else
            {
                if (data.lv < m_iTupoStarNum)
                {
                    ShowUpgradeUI();
                }
                else if (data.lv == m_iTupoStarNum)
                {
                    ShowAdvanceUI();
                }
            }
        }
        else
        {
            ShowActiveUI();
        }
    }
	
    /// <summary>
    /// Previews level-1 stats against a +0 baseline and the level-0 cost. data may be null here, so
    /// it is only read behind a null check.
    /// </summary>
    void ShowActiveUI()
    {
        m_OActive.SetActive(true);
        m_OUpgrade.SetActive(false);
        m_OAdvance.SetActive(false);

        EquipSoulData data = null;

        if (Singleton<GameData>.Instance.equipSoulListData.IsEquipSoulByBodyId((byte)m_OPartType))
        {
            data = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData[(byte)m_OPartType];
        }

		// 20101
        int id = (int)m_OPartType * 100 + 1;
        // For part type 3 the id is 301.
        R2CfgSoul soulCfg = R2CfgSoul.dataMap.Get(id);

        m_OLabel1_1.text = LanguageRead.TextById(AttrData.GetAttName((AttrEnum)soulCfg.mainAttrID1));
        m_OLabel1_2.text = "+" + 0;

        string attNum1 = string.Empty;

        AttrEnum attType = (AttrEnum)soulCfg.mainAttrID1;
        // The three penetration attributes show their raw value. Every other attribute is a
        // fraction shown times 100 with a percent sign, so 0.05 shows as +5%. The same rule
        // repeats for every attribute label below.
        if (attType == AttrEnum.ATTR_ARM_PEN
            || attType == AttrEnum.ATTR_PR_PEN
            || attType == AttrEnum.ATTR_MR_PEN)
        {
            attNum1 = "+" + soulCfg.mainAttrFixedVal1;
        }
        else
        {
            attNum1 = "+" + soulCfg.mainAttrFixedVal1 * 100 + "%";
        }

        m_OLabel1_3.text = attNum1;

        m_OLabel2_1.text = LanguageRead.TextById(AttrData.GetAttName((AttrEnum)soulCfg.mainAttrID2));
        m_OLabel2_2.text = "+" + 0;

        string attNum2 = string.Empty;

        attType = (AttrEnum)soulCfg.mainAttrID2;
        if (attType == AttrEnum.ATTR_ARM_PEN
            || attType == AttrEnum.ATTR_PR_PEN
            || attType == AttrEnum.ATTR_MR_PEN)
        {
            attNum2 = "+" + soulCfg.mainAttrFixedVal2;
        }
        else
        {
            attNum2 = "+" + soulCfg.mainAttrFixedVal2 * 100 + "%";
        }

        m_OLabel2_3.text = attNum2;

        // The cover over the second attribute is hidden only for double-attribute data. Otherwise
        // it shows the soul1005 text formatted with m_iTupoStarNum.
        if (data != null && data.isDoubleAttr == 1)
        {
            m_OCover.SetActive(false);
        }
        else
        {
            m_OCover.SetActive(true);

            string txt = LanguageRead.TextById("soul1005");

            string str = string.Format(txt, m_iTupoStarNum);

            m_OLabel3.text = str;
        }

        R2CfgSoulIcon soulIcon = R2CfgSoulIcon.dataMap.Get((int)m_OPartType);

        // Index 2 of soulIcon is used here. The other views index it by isDoubleAttr, 0 or 1.
        m_OIcon.spriteName = soulIcon.soulIcon[2];

        m_OStarNum.text = "X" + 0;

        // The activation cost comes from SoulRes row 0.
        R2CfgSoulRes soulRes = R2CfgSoulRes.dataMap.Get(0);
        int needNum = soulRes.expr;
        int myNum = Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(GameData.soulID);

        string numTxt = string.Empty;
        // Owned/needed text gets one color tag when short and another when enough, and the button
        // flag is set with it.
        if (needNum > myNum)
        {
            numTxt = "[dd0000]" + myNum + "[ffffff]/" + needNum;
            m_bSoulNumSign = false;
        }
        else
        {
            numTxt = "[00dd1f]" + myNum + "[ffffff]/" + needNum;
            m_bSoulNumSign = true;
        }

        m_OEquipSoulNum.text = numTxt;

        // Gold cost is 10000 per unit of expr, so expr 3 needs 30000 gold.
        long jinbiNeed = 10000 * soulRes.expr;
        long jinbiHave = Singleton<GameData>.Instance.playerData.iGold;

        string jiTxt = string.Empty;
        if (jinbiNeed > jinbiHave)
        {
            jiTxt = "[dd0000]" + jinbiHave + "[ffffff]/" + jinbiNeed;
            m_bJinbiNumSign = false;
        }
        else
        {
            jiTxt = "[00dd1f]" + jinbiHave + "[ffffff]/" + jinbiNeed;
            m_bJinbiNumSign = true;
        }

        m_OJinbiNum.text = jiTxt;

    }

    /// <summary>
    /// Shows current versus next-level stats and the cost of going up from data.lv. data is
    /// dereferenced without a null check; ShowUI calls this only when data exists and lv is above
    /// 0.
    /// </summary>
    void ShowUpgradeUI()
    {
        m_OActive.SetActive(false);
        m_OUpgrade.SetActive(true);
        m_OAdvance.SetActive(false);

        EquipSoulData data = null;

        if (Singleton<GameData>.Instance.equipSoulListData.IsEquipSoulByBodyId((byte)m_OPartType))
        {
            data = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData[(byte)m_OPartType];
        }

        // 20101
        int id = (int)m_OPartType * 100 + data.lv;
        // Part 2 at lv 4 reads row 204 here and previews row 205.
        R2CfgSoul nowSoulCfg = R2CfgSoul.dataMap.Get(id);

        // 20102
        int nextId = (int)m_OPartType * 100 + data.lv + 1;

        // At or past m_iMaxXinNum the next row is the current one, so both columns match, and the
        // button text and max flag switch.
        if (data.lv >= m_iMaxXinNum)
        {
            nextId = id;
            m_OBtnLabel_Upgrade.text = LanguageRead.TextById("soul1013");
            m_bMaxXinSign = true;
        }
        else
        {
            m_OBtnLabel_Upgrade.text = LanguageRead.TextById("soul1007");
            m_bMaxXinSign = false;
        }

        R2CfgSoul nextSoulCfg = R2CfgSoul.dataMap.Get(nextId);

        m_OLabel1_1_Upgrade.text = LanguageRead.TextById(AttrData.GetAttName((AttrEnum)nowSoulCfg.mainAttrID1));

        string attNum1_1 = string.Empty;
        AttrEnum attType = (AttrEnum)nowSoulCfg.mainAttrID1;
        if (attType == AttrEnum.ATTR_ARM_PEN
            || attType == AttrEnum.ATTR_PR_PEN
            || attType == AttrEnum.ATTR_MR_PEN)
        {
            attNum1_1 = "+" + nowSoulCfg.mainAttrFixedVal1;
        }
        else
        {
            attNum1_1 = "+" + nowSoulCfg.mainAttrFixedVal1 * 100 + "%";
        }

        m_OLabel1_2_Upgrade.text = attNum1_1;

        string attNum1_2 = string.Empty;
        attType = (AttrEnum)nextSoulCfg.mainAttrID1;
        if (attType == AttrEnum.ATTR_ARM_PEN
            || attType == AttrEnum.ATTR_PR_PEN
            || attType == AttrEnum.ATTR_MR_PEN)
        {
            attNum1_2 = "+" + nextSoulCfg.mainAttrFixedVal1;
        }
        else
        {
            attNum1_2 = "+" + nextSoulCfg.mainAttrFixedVal1 * 100 + "%";
        }

        m_OLabel1_3_Upgrade.text = attNum1_2;

        m_OLabel2_1_Upgrade.text = LanguageRead.TextById(AttrData.GetAttName((AttrEnum)nowSoulCfg.mainAttrID2));

        string attNum2_1 = string.Empty;
        attType = (AttrEnum)nowSoulCfg.mainAttrID2;
        if (attType == AttrEnum.ATTR_ARM_PEN
            || attType == AttrEnum.ATTR_PR_PEN
            || attType == AttrEnum.ATTR_MR_PEN)
        {
            attNum2_1 = "+" + nowSoulCfg.mainAttrFixedVal2;
        }
        else
        {
            attNum2_1 = "+" + nowSoulCfg.mainAttrFixedVal2 * 100 + "%";
        }

        m_OLabel2_2_Upgrade.text = attNum2_1;

        string attNum2_2 = string.Empty;
        attType = (AttrEnum)nextSoulCfg.mainAttrID2;
        if (attType == AttrEnum.ATTR_ARM_PEN
            || attType == AttrEnum.ATTR_PR_PEN
            || attType == AttrEnum.ATTR_MR_PEN)
        {
            attNum2_2 = "+" + nextSoulCfg.mainAttrFixedVal2;
        }
        else
        {
            attNum2_2 = "+" + nextSoulCfg.mainAttrFixedVal2 * 100 + "%";
        }

        m_OLabel2_3_Upgrade.text = attNum2_2;

        // For a single-attribute soul, the second attribute's current value is forced to +0 and
        // the cover text is shown. The next-level column keeps the config value.
        if (data.isDoubleAttr == 0)
        {
            m_OCover_Upgrade.SetActive(true);

            string txt = LanguageRead.TextById("soul1005");

            string str = string.Format(txt, m_iTupoStarNum);

            m_OLabel3_Upgrade.text = str;

            m_OLabel2_2_Upgrade.text = "+" + 0;
        }
        else if (data.isDoubleAttr == 1)
        {
            m_OCover_Upgrade.SetActive(false);
        }

        R2CfgSoulIcon soulIcon = R2CfgSoulIcon.dataMap.Get((int)m_OPartType);

        m_OIcon_Upgrade.spriteName = soulIcon.soulIcon[data.isDoubleAttr];

        m_OStarNum_Upgrade.text = "X" + data.lv;

        // addSign true adds a next-star marker, unless the max flag was just set.
        ShowXinxin(m_OStar_Upgrade, data.lv, true);

        // The cost row is indexed by the current level.
        R2CfgSoulRes soulRes = R2CfgSoulRes.dataMap.Get(data.lv);
        int needNum = soulRes.expr;
        int myNum = Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(GameData.soulID);

        string numTxt = string.Empty;
        if (needNum > myNum)
        {
            numTxt = "[dd0000]" + myNum + "[ffffff]/" + needNum;
            m_bSoulNumSign = false;
        }
        else
        {
            numTxt = "[00dd1f]" + myNum + "[ffffff]/" + needNum;
            m_bSoulNumSign = true;
        }

        m_OEquipSoulNum_Upgrade.text = numTxt;

        long jinbiNeed = 10000 * soulRes.expr;
        long jinbiHave = Singleton<GameData>.Instance.playerData.iGold;

        string jiTxt = string.Empty;
        if (jinbiNeed > jinbiHave)
        {
            jiTxt = "[dd0000]" + jinbiHave + "[ffffff]/" + jinbiNeed;
            m_bJinbiNumSign = false;
        }
        else
        {
            jiTxt = "[00dd1f]" + jinbiHave + "[ffffff]/" + jinbiNeed;
            m_bJinbiNumSign = true;
        }

        m_OJinbiNum_Upgrade.text = jiTxt;

    }

    /// <summary>
    /// Used when a single-attribute soul sits exactly at m_iTupoStarNum. The first attribute shows
    /// the same value before and after, and the second goes from +0 to its current config value.
    /// The cost is an item from SoulRes row lv rather than soul items and gold.
    /// </summary>
    void ShowAdvanceUI()
    {
        m_OActive.SetActive(false);
        m_OUpgrade.SetActive(false);
        m_OAdvance.SetActive(true);

        EquipSoulData data = null;

        if (Singleton<GameData>.Instance.equipSoulListData.IsEquipSoulByBodyId((byte)m_OPartType))
        {
            data = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData[(byte)m_OPartType];
        }

        // 20101
        int id = (int)m_OPartType * 100 + data.lv;
        // Only the current row is read; advance shows no next-level row.
        R2CfgSoul nowSoulCfg = R2CfgSoul.dataMap.Get(id);

        m_OLabel1_1_Advance.text = LanguageRead.TextById(AttrData.GetAttName((AttrEnum)nowSoulCfg.mainAttrID1));

        string attNum1_1 = string.Empty;
        AttrEnum attType = (AttrEnum)nowSoulCfg.mainAttrID1;
        if (attType == AttrEnum.ATTR_ARM_PEN
            || attType == AttrEnum.ATTR_PR_PEN
            || attType == AttrEnum.ATTR_MR_PEN)
        {
            attNum1_1 = "+" + nowSoulCfg.mainAttrFixedVal1;
        }
        else
        {
            attNum1_1 = "+" + nowSoulCfg.mainAttrFixedVal1 * 100 + "%";
        }

        m_OLabel1_2_Advance.text = attNum1_1;
        m_OLabel1_3_Advance.text = attNum1_1;

        m_OLabel2_1_Advance.text = LanguageRead.TextById(AttrData.GetAttName((AttrEnum)nowSoulCfg.mainAttrID2));

        string attNum2_1 = string.Empty;
        attType = (AttrEnum)nowSoulCfg.mainAttrID2;
        if (attType == AttrEnum.ATTR_ARM_PEN
            || attType == AttrEnum.ATTR_PR_PEN
            || attType == AttrEnum.ATTR_MR_PEN)
        {
            attNum2_1 = "+" + nowSoulCfg.mainAttrFixedVal2;
        }
        else
        {
            attNum2_1 = "+" + nowSoulCfg.mainAttrFixedVal2 * 100 + "%";
        }

        m_OLabel2_2_Advance.text = "+" + 0;
        m_OLabel2_3_Advance.text = attNum2_1;

        R2CfgSoulIcon soulIcon = R2CfgSoulIcon.dataMap.Get((int)m_OPartType);

        m_OIcon_Advance.spriteName = soulIcon.soulIcon[data.isDoubleAttr];
        m_OStarNum_Advance.text = "X" + data.lv;

        ShowXinxin(m_OStar_Advance, data.lv, false);

        R2CfgSoulRes soulRes = R2CfgSoulRes.dataMap.Get(data.lv);

        int itemID = soulRes.resID;
        m_bItem_ID = itemID;
        R2CfgItem item = R2CfgItem.dataMap.Get(itemID);
        m_OItemIcon_Advance.spriteName = item.icon;

        int needNum = soulRes.resNum;
        // The item id is narrowed to short for the bag lookup.
        int myNum = Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID((short)itemID);

        string numTxt = string.Empty;
        if (needNum > myNum)
        {
            numTxt = "[dd0000]" + myNum + "[ffffff]/" + needNum;
            m_bItemNumSign = false;
        }
        else
        {
            numTxt = "[00dd1f]" + myNum + "[ffffff]/" + needNum;
            m_bItemNumSign = true;
        }

        m_OItemNum_Advance.text = numTxt;
    }

    #endregion
    #region 激活成功

    void HideActiveSuccessUI()
    {
        m_OActiveSuccess.SetActive(false);
    }

    /// <summary>
    /// Fills the activation success overlay from current data. The tip is hidden and the coroutine
    /// reveals it after one second, which also gates the close click.
    /// </summary>
    void ShowActiveSuccessUI()
    {
        m_OActiveSuccess.SetActive(true);
        m_OActiveSuccessTip.SetActive(false);
        StartCoroutine(ShowShowActiveSuccessUITip());

        EquipSoulData data = null;

        if (Singleton<GameData>.Instance.equipSoulListData.IsEquipSoulByBodyId((byte)m_OPartType))
        {
            data = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData[(byte)m_OPartType];
        }

        R2CfgSoulIcon soulIcon = R2CfgSoulIcon.dataMap.Get((int)m_OPartType);

        // data is dereferenced without a check; this runs only from ShowActiveUpgradeSuccessUI.
        m_OActiveSuccessIcon.spriteName = soulIcon.soulIcon[data.isDoubleAttr];

        m_OActiveSuccess_starNum.text = "X" + data.lv;

        ShowXinxin(m_OActiveSuccess_star, data.lv, false);

        int id = (int)m_OPartType * 100 + data.lv;
        R2CfgSoul soulCfg = R2CfgSoul.dataMap.Get(id);

        // Single attribute: only row 1 shows, placed at ziBg2's y minus half its height. It lists
        // attribute 1 going from +0 to its value.
        if (data.isDoubleAttr == 0)
        {
            m_OActiveSuccess_ziBg1.SetActive(true);
            m_OActiveSuccess_ziBg2.SetActive(false);

            // 居中显示
            float y = (m_OActiveSuccess_ziBg2.transform.localPosition.y - m_OActiveSuccess_ziBg2.GetComponent<UISprite>().localSize.y / 2);
            Vector3 pos = m_OActiveSuccess_ziBg1.transform.localPosition;
            m_OActiveSuccess_ziBg1.transform.localPosition = new Vector3(pos.x, y, pos.z);

            m_OActiveSuccessLabel1_1.text = LanguageRead.TextById(AttrData.GetAttName((AttrEnum)soulCfg.mainAttrID1));
            m_OActiveSuccessLabel1_2.text = "+" + 0;

            string attNum1 = string.Empty;

            AttrEnum attType = (AttrEnum)soulCfg.mainAttrID1;
            if (attType == AttrEnum.ATTR_ARM_PEN
                || attType == AttrEnum.ATTR_PR_PEN
                || attType == AttrEnum.ATTR_MR_PEN)
            {
                attNum1 = "+" + soulCfg.mainAttrFixedVal1;
            }
            else
            {
                attNum1 = "+" + soulCfg.mainAttrFixedVal1 * 100 + "%";
            }

            m_OActiveSuccessLabel1_3.text = attNum1;
        }
        else if (data.isDoubleAttr == 1)
        {
            // Double attribute: row 2 lists attribute 1 with equal before and after values. Row 1
            // is placed a full ziBg2 height plus 10 below it and lists attribute 2 going from +0
            // to its value.
            m_OActiveSuccess_ziBg1.SetActive(true);
            m_OActiveSuccess_ziBg2.SetActive(true);

            float y = (m_OActiveSuccess_ziBg2.transform.localPosition.y - m_OActiveSuccess_ziBg2.GetComponent<UISprite>().localSize.y - 10);
            Vector3 pos = m_OActiveSuccess_ziBg1.transform.localPosition;
            m_OActiveSuccess_ziBg1.transform.localPosition = new Vector3(pos.x, y, pos.z);

            m_OActiveSuccessLabel2_1.text = LanguageRead.TextById(AttrData.GetAttName((AttrEnum)soulCfg.mainAttrID1));

            string attNum1 = string.Empty;

            AttrEnum attType = (AttrEnum)soulCfg.mainAttrID1;
            if (attType == AttrEnum.ATTR_ARM_PEN
                || attType == AttrEnum.ATTR_PR_PEN
                || attType == AttrEnum.ATTR_MR_PEN)
            {
                attNum1 = "+" + soulCfg.mainAttrFixedVal1;
            }
            else
            {
                attNum1 = "+" + soulCfg.mainAttrFixedVal1 * 100 + "%";
            }

            m_OActiveSuccessLabel2_3.text = attNum1;

            m_OActiveSuccessLabel2_2.text = attNum1;
            m_OActiveSuccessLabel1_1.text = LanguageRead.TextById(AttrData.GetAttName((AttrEnum)soulCfg.mainAttrID2));
            m_OActiveSuccessLabel1_2.text = "+" + 0;            

            string attNum2 = string.Empty;

            attType = (AttrEnum)soulCfg.mainAttrID2;
            if (attType == AttrEnum.ATTR_ARM_PEN
                || attType == AttrEnum.ATTR_PR_PEN
                || attType == AttrEnum.ATTR_MR_PEN)
            {
                attNum2 = "+" + soulCfg.mainAttrFixedVal2;
            }
            else
            {
                attNum2 = "+" + soulCfg.mainAttrFixedVal2 * 100 + "%";
            }

            m_OActiveSuccessLabel1_3.text = attNum2;
        }
    }

    /// <summary>
    /// WaitForSeconds counts scaled game time, so the tip waits one second of it.
    /// </summary>
    IEnumerator ShowShowActiveSuccessUITip()
    {
        yield return new WaitForSeconds(1.0f);
        m_OActiveSuccessTip.SetActive(true);
    }

    #endregion
    #region 升级成功

    void HideUpgradeSuccessUI()
    {
        m_OUpgradeSuccess.SetActive(false);
    }

    /// <summary>
    /// Compares the config row for lv - 1 with the row for lv; for part 2 at lv 5 these are 204 and
    /// 205. Row 1 always shows attribute 1, while row 2 and attribute 2 appear only for
    /// double-attribute data.
    /// </summary>
    void ShowUpgradeSuccessUI()
    {
        m_OUpgradeSuccess.SetActive(true);

        EquipSoulData data = null;

        if (Singleton<GameData>.Instance.equipSoulListData.IsEquipSoulByBodyId((byte)m_OPartType))
        {
            data = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData[(byte)m_OPartType];
        }

        m_OUpgradeSuccess_starNum.text = "X" + data.lv;

        ShowXinxin(m_OUpgradeSuccess_star, data.lv, false);

        R2CfgSoulIcon soulIcon = R2CfgSoulIcon.dataMap.Get((int)m_OPartType);

        m_OUpgradeSuccessIcon.spriteName = soulIcon.soulIcon[data.isDoubleAttr];

        // old
        int idOld = (int)m_OPartType * 100 + data.lv - 1;
        R2CfgSoul soulCfgOld = R2CfgSoul.dataMap.Get(idOld);

        // new
        int id = (int)m_OPartType * 100 + data.lv;
        R2CfgSoul soulCfg = R2CfgSoul.dataMap.Get(id);
        
        m_OUpgradeSuccessLabel1_1.text = LanguageRead.TextById(AttrData.GetAttName((AttrEnum)soulCfgOld.mainAttrID1));

        string attNum1v1 = string.Empty;

        AttrEnum attType = (AttrEnum)soulCfgOld.mainAttrID1;
        if (attType == AttrEnum.ATTR_ARM_PEN
            || attType == AttrEnum.ATTR_PR_PEN
            || attType == AttrEnum.ATTR_MR_PEN)
        {
            attNum1v1 = "+" + soulCfgOld.mainAttrFixedVal1;
        }
        else
        {
            attNum1v1 = "+" + soulCfgOld.mainAttrFixedVal1 * 100 + "%";
        }

        m_OUpgradeSuccessLabel1_2.text = attNum1v1;

        string attNum1v2 = string.Empty;

        attType = (AttrEnum)soulCfg.mainAttrID1;
        if (attType == AttrEnum.ATTR_ARM_PEN
            || attType == AttrEnum.ATTR_PR_PEN
            || attType == AttrEnum.ATTR_MR_PEN)
        {
            attNum1v2 = "+" + soulCfg.mainAttrFixedVal1;
        }
        else
        {
            attNum1v2 = "+" + soulCfg.mainAttrFixedVal1 * 100 + "%";
        }

        m_OUpgradeSuccessLabel1_3.text = attNum1v2;

        if (data.isDoubleAttr == 0)
        {
            // With one row, ziBg1 moves half of ziBg2's height above ziBg2 and ziBg2 is hidden.
            // With two rows it moves a full height plus 10 above.
            float y = (m_OUpgradeSuccess_ziBg2.transform.localPosition.y + m_OUpgradeSuccess_ziBg2.GetComponent<UISprite>().localSize.y / 2);
            Vector3 pos = m_OUpgradeSuccess_ziBg1.transform.localPosition;
            m_OUpgradeSuccess_ziBg1.transform.localPosition = new Vector3(pos.x, y, pos.z);

            m_OUpgradeSuccess_ziBg2.SetActive(false);
        }
        else if (data.isDoubleAttr == 1)
        {
            float y = (m_OUpgradeSuccess_ziBg2.transform.localPosition.y + m_OUpgradeSuccess_ziBg2.GetComponent<UISprite>().localSize.y + 10);
            Vector3 pos = m_OUpgradeSuccess_ziBg1.transform.localPosition;
            m_OUpgradeSuccess_ziBg1.transform.localPosition = new Vector3(pos.x, y, pos.z);

            m_OUpgradeSuccess_ziBg2.SetActive(true);
            m_OUpgradeSuccessLabel2_1.text = LanguageRead.TextById(AttrData.GetAttName((AttrEnum)soulCfgOld.mainAttrID2));

            string attNum2v1 = string.Empty;

            attType = (AttrEnum)soulCfgOld.mainAttrID2;
            if (attType == AttrEnum.ATTR_ARM_PEN
                || attType == AttrEnum.ATTR_PR_PEN
                || attType == AttrEnum.ATTR_MR_PEN)
            {
                attNum2v1 = "+" + soulCfgOld.mainAttrFixedVal2;
            }
            else
            {
                attNum2v1 = "+" + soulCfgOld.mainAttrFixedVal2 * 100 + "%";
            }

            m_OUpgradeSuccessLabel2_2.text = attNum2v1;

            string attNum2v2 = string.Empty;

            attType = (AttrEnum)soulCfg.mainAttrID2;
            if (attType == AttrEnum.ATTR_ARM_PEN
                || attType == AttrEnum.ATTR_PR_PEN
                || attType == AttrEnum.ATTR_MR_PEN)
            {
                attNum2v2 = "+" + soulCfg.mainAttrFixedVal2;
            }
            else
            {
                attNum2v2 = "+" + soulCfg.mainAttrFixedVal2 * 100 + "%";
            }

            m_OUpgradeSuccessLabel2_3.text = attNum2v2;
        }
    }

    /// <summary>
    /// Activation is shown for lv 1 with a single attribute, or for a double-attribute soul at
    /// m_iTupoStarNum when the last sent operation was 3. Upgrade is shown for any other lv above
    /// 1, or lv 1 with a double attribute, and lv 0 shows neither. Example with m_iTupoStarNum 5:
    /// after advance, lv 5 double shows activation, and a later upgrade to lv 6 shows the upgrade
    /// overlay.
    /// </summary>
    void ShowActiveUpgradeSuccessUI()
    {
        EquipSoulData data = null;

        if (Singleton<GameData>.Instance.equipSoulListData.IsEquipSoulByBodyId((byte)m_OPartType))
        {
            data = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData[(byte)m_OPartType];
        }

        byte nua = data.lv;

        if ((nua == 1 && data.isDoubleAttr == 0)
            || (nua == m_iTupoStarNum && data.isDoubleAttr == 1 && m_iOperation == 3))
        {
            // 激活成功
            HideUpgradeSuccessUI();
            ShowActiveSuccessUI();
        }
        else if (nua > 1 || (nua == 1 && data.isDoubleAttr == 1))
        {
            // 升级成功
            HideActiveSuccessUI();
            ShowUpgradeSuccessUI();
        }
    }

    #endregion

    #region 技术点

    /// <summary>
    /// Rebuilds the star row under parentXinxin. The parent's own sprite counts as the first star
    /// and children are added for stars 2 to NowNum. The parent is then shifted left by half the
    /// row width to center it.
    /// </summary>
    void ShowXinxin(GameObject parentXinxin, int NowNum, bool addSign)
    {
        for (int i = 0; i < parentXinxin.transform.childCount; i++)
        {
            GameObject go = parentXinxin.transform.GetChild(i).gameObject;
            // Destroy takes effect at frame end, so childCount stays fixed during this loop and
            // each old child is visited once.
            Destroy(go);
        }

        if (m_bMaxXinSign)
        {
            addSign = false;
        }

        Vector3 pos1 = parentXinxin.transform.localPosition;
        float ifMaxXinwidth = 0f;

        float width = 0f;
        // Stars are spaced 20 apart for more than 5, else 50.
        if (NowNum > 5)
        {
            width = 20f;
        }
        else
        {
            width = 50f;
        }

        UIAtlas atlas1 = Resources.Load("Textures/Common/Common", typeof(UIAtlas)) as UIAtlas;
        if (atlas1 != null)
        {
            // Above 10 stars no children are made. The parent sprite becomes Star3 and the width
            // is one 50 step.
            if (NowNum > 10)
            {
                parentXinxin.GetComponent<UISprite>().spriteName = "Star3";

                ifMaxXinwidth = 50f;
                width = 50f;
            }
            else
            {                
                for (int i = 1; i < NowNum; i++)
                {
                    UISprite sp1 = new UISprite();
                    // Stars before m_iTupoStarNum use Star1, later ones Star3.
                    if (i < m_iTupoStarNum)
                    {
                        sp1 = NGUITools.AddSprite(gameObject, atlas1, "Star1");
                    }
                    else
                    {
                        sp1 = NGUITools.AddSprite(gameObject, atlas1, "Star3");
                    }

                    sp1.transform.parent = parentXinxin.transform;
                    sp1.depth = parentXinxin.GetComponent<UISprite>().depth;
                    sp1.transform.localScale = new Vector3(0.42f, 0.42f, 1);

                    sp1.transform.localPosition = new Vector3(width * i, 0, 0);
                }

                ifMaxXinwidth = width * NowNum;
            }

            // The Star2 marker sits 10 past the row width. Without it, one step is subtracted so
            // the width runs from the first star to the last.
            if (addSign)
            {
                UISprite sp2 = NGUITools.AddSprite(gameObject, atlas1, "Star2");
                sp2.transform.parent = parentXinxin.transform;
                sp2.depth = parentXinxin.GetComponent<UISprite>().depth;
                sp2.transform.localScale = new Vector3(0.42f, 0.42f, 1);

                sp2.transform.localPosition = new Vector3(ifMaxXinwidth + 10, 0, 0);
            }
            else
            {
                ifMaxXinwidth -= width;
            }
        }

        // Example: NowNum 3 without a marker puts children at 50 and 100, the width is 150 - 50 =
        // 100, and parent x becomes -50. With the marker at 160, x becomes -75. If the atlas fails
        // to load the width stays 0 and x becomes 0.
        parentXinxin.transform.localPosition = new Vector3(-ifMaxXinwidth / 2, pos1.y, pos1.z);
    }

    #endregion
}
