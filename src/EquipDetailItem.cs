/*
 * Drives one row of an equipment detail panel, plus a press-and-hold popup for the soul item on
 * that row. Each set method shows or hides one child object and, when shown, writes a label's text
 * or a sprite's name. setTipsBtn records a body-part key, and the tips button's press listener
 * calls ShowTips. ShowTips reads soul level data for that key from GameData and two rows from the
 * soul config table, then fills one of three tip frames. Releasing the button hides all three
 * frames, so the popup stays up only while the button is held.
 */
using UnityEngine;
using LanveTo;
using OBRANOR.Config;

public class EquipDetailItem : MonoBehaviour 
{
    /// <summary>
    /// Public references meant to be wired in the editor; nothing in this class assigns them, so
    /// each must be set before its set method or Awake runs.
    /// </summary>
    public GameObject m_oTitleLabel;
    public GameObject m_oImg;
    public GameObject m_oText1Label;
    public GameObject m_oText2Label;
    public GameObject m_oText3Label;
    public GameObject m_oValue1Label;
    public GameObject m_oValue2Label;
    public GameObject m_oValue3Label;
    public GameObject m_oValue4Label;
    public GameObject m_oValue5Label;
    /// <summary>
    /// Besides being the press target, this object is the root for every "FrameN/..." path that
    /// ShowTips looks up, so the three tip frames must sit beneath it in the hierarchy.
    /// </summary>
    public GameObject m_oTipsBtn;
    /// <summary>
    /// One tips frame for each level case in ShowTips: reallyLv of zero, below lv, or at least lv.
    /// </summary>
    public GameObject m_oTips1;
    public GameObject m_oTips2;
    public GameObject m_oTips3;

    /// <summary>
    /// Body-part key stored by setTipsBtn and read on each press. It is the index into the player's
    /// soul list, the lookup key for a friend's soul, and the hundreds part of the soul config id.
    /// </summary>
    private byte m_iBodyType;

    // Use this for initialization
    void Awake()
    {
        // onPress is called with true on press and false on release, which is what lets the popup
        // show only while the button is held.
        UIEventListener.Get(m_oTipsBtn).onPress = this.OnButtonPress;
    }


	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}

    /// <summary>
    /// state is true on press-down and false on release.
    /// </summary>
    private void OnButtonPress(GameObject go, bool state)
    {
        if (state)
        {
            ShowTips();
        }
        else
        {
            HideTips();
        }
    }

    //标题
    public void setTitleLabel(bool showSign, string text)
    {
        // Here and in most setters below, the text is written only when showing, so a hidden
        // element keeps whatever it showed last.
        m_oTitleLabel.SetActive(showSign);
        if (showSign)
            m_oTitleLabel.GetComponent<UILabel>().text = text;
    }
    //图标
    public void setImg(bool showSign, string spriteName)
    {
        m_oImg.SetActive(showSign);
        if (showSign)
            m_oImg.GetComponent<UISprite>().spriteName = spriteName;
    }
    //文字1
    public void setText1Label(bool showSign, string text)
    {
        m_oText1Label.SetActive(showSign);
        if(showSign)
            m_oText1Label.GetComponent<UILabel>().text = text;
    }
    //文字2
    public void setText2Label(bool showSign, string text)
    {
        m_oText2Label.SetActive(showSign);
        if(showSign)
            m_oText2Label.GetComponent<UILabel>().text = text;
    }
    //文字3
    public void setText3Label(bool showSign, string text)
    {
        m_oText3Label.SetActive(showSign);
        if(showSign)
            m_oText3Label.GetComponent<UILabel>().text = text;
    }
    //值1
    public void setValue1Label(bool showSign, string text)
    {
        m_oValue1Label.SetActive(showSign);
        // Unlike the other setters, this one writes the text even when it hides the label.
        m_oValue1Label.GetComponent<UILabel>().text = text;
    }
    //值2
    public void setValue2Label(bool showSign, string text)
    {
        m_oValue2Label.SetActive(showSign);
        if (showSign)
            m_oValue2Label.GetComponent<UILabel>().text = text;
    }
    //值3
    public void setValue3Label(bool showSign, string text)
    {
        m_oValue3Label.SetActive(showSign);
        if (showSign)
            m_oValue3Label.GetComponent<UILabel>().text = text;
    }
    //值4
    public void setValue4Label(bool showSign, string text)
    {
        m_oValue4Label.SetActive(showSign);
        if (showSign)
            m_oValue4Label.GetComponent<UILabel>().text = text;
    }
    //值5
    public void setValue5Label(bool showSign, string text)
    {
        m_oValue5Label.SetActive(showSign);
        if (showSign)
        {
            // The text goes to a child named "Value5Label" under m_oValue5Label, not to
            // m_oValue5Label itself, so that child must exist or the next line throws.
            Transform value5 = m_oValue5Label.transform.FindChild("Value5Label");
            value5.gameObject.GetComponent<UILabel>().text = text;
        }
    }

    //魂器tips按钮
    public void setTipsBtn(bool showSign, byte bodyType)
    {
        // The body type is stored even when the button is hidden, and it stays in effect until the
        // next call.
        m_oTipsBtn.SetActive(showSign);
        m_iBodyType = bodyType;
    }

    //魂器tips提示
    private void ShowTips()
    {
        // All frames are cleared first, so after the branch below at most one is active; the early
        // return leaves all three hidden.
        m_oTips1.SetActive(false);
        m_oTips2.SetActive(false);
        m_oTips3.SetActive(false);

        EquipSoulData equipSoulData = null;
        // equipSign picks the data source: 1 is the player's own soul list, 2 is the friend being
        // viewed. Any other value, such as the chat view's 3, leaves equipSoulData null and no
        // popup is shown.
        if (Singleton<GameData>.Instance.equipSign == 1)
            equipSoulData = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData[m_iBodyType];
        else if (Singleton<GameData>.Instance.equipSign == 2)
            equipSoulData = Singleton<GameData>.Instance.friendData.FindEquipSoulData(m_iBodyType);
        if (equipSoulData == null)
            return;

        //读取配置表
        int iSoulId = m_iBodyType * 100 + equipSoulData.lv;
        OBRANOR.Config.R2CfgSoul cfgSoul = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSoul>.dataMap.Get(iSoulId);

        // This row is looked up even when reallyLv is 0, but it is read only in the branches where
        // reallyLv is above 0.
        int iSoulId2 = m_iBodyType * 100 + equipSoulData.reallyLv;
        OBRANOR.Config.R2CfgSoul cfgSoul2 = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSoul>.dataMap.Get(iSoulId2);

        // Both attribute names come from the lv row and are reused in every section, including
        // those whose values come from the reallyLv row.
        string atr11 = LanguageRead.TextById(AttrData.GetAttName((AttrEnum)cfgSoul.mainAttrID1));
        string atr22 = LanguageRead.TextById(AttrData.GetAttName((AttrEnum)cfgSoul.mainAttrID2));

        // reallyLv 0 shows Frame1 with lv values only. A reallyLv between 0 and lv shows Frame2,
        // with reallyLv values on top and lv values below. A reallyLv of lv or more shows Frame3
        // with reallyLv values and a closing line.
        if (equipSoulData.reallyLv == 0)
        {
            m_oTips1.SetActive(true);
            UILabel labelTop = m_oTipsBtn.transform.FindChild("Frame1/Label").GetComponent<UILabel>();
            string str1 = LanguageRead.TextById("soul1015");
            // The localized template gets lv as its {0} argument.
            str1 = string.Format(str1, equipSoulData.lv);
            labelTop.text = str1;
            UILabel atr1 = m_oTipsBtn.transform.FindChild("Frame1/Atrr1Name").GetComponent<UILabel>();
            atr1.text = atr11;
            string value1 = string.Empty;

            AttrEnum attrEnum1 = (AttrEnum)cfgSoul.mainAttrID1;
            // The three penetration attributes are shown as a flat difference, e.g. value 50 with
            // fixed part 20 gives "+30". Every other attribute's difference is multiplied by 100
            // and given a % sign, so 0.2 shows as "+20%".
            if(attrEnum1 == AttrEnum.ATTR_ARM_PEN || attrEnum1 == AttrEnum.ATTR_PR_PEN || attrEnum1 == AttrEnum.ATTR_MR_PEN)
            {
                value1 = "+" + (cfgSoul.mainAttrVal1 - cfgSoul.mainAttrFixedVal1);
            }
            else
            {
                value1 = "+" + (cfgSoul.mainAttrVal1 - cfgSoul.mainAttrFixedVal1) * 100 + "%";
            }
            UILabel atrr1 = m_oTipsBtn.transform.FindChild("Frame1/Atrr1Value").GetComponent<UILabel>();
            atrr1.text = value1;

            UILabel atr2 = m_oTipsBtn.transform.FindChild("Frame1/Atrr2Name").GetComponent<UILabel>();
            UILabel atrr2 = m_oTipsBtn.transform.FindChild("Frame1/Atrr2Value").GetComponent<UILabel>();
            // isDoubleAttr 0 hides the second attribute row and 1 shows it; any other value leaves
            // the row as it was last set.
            if (equipSoulData.isDoubleAttr == 0)
            {
                atr2.gameObject.SetActive(false);
                atrr2.gameObject.SetActive(false);
            }
            else if (equipSoulData.isDoubleAttr == 1)
            {
                atr2.gameObject.SetActive(true);
                atrr2.gameObject.SetActive(true);

                atr2.text = atr22;
                string value2 = string.Empty;

                AttrEnum attrEnum2 = (AttrEnum)cfgSoul.mainAttrID2;
                if (attrEnum2 == AttrEnum.ATTR_ARM_PEN || attrEnum2 == AttrEnum.ATTR_PR_PEN || attrEnum2 == AttrEnum.ATTR_MR_PEN)
                {
                    value2 = "+" + (cfgSoul.mainAttrVal2 - cfgSoul.mainAttrFixedVal2);
                }
                else
                {
                    value2 = "+" + (cfgSoul.mainAttrVal2 - cfgSoul.mainAttrFixedVal2) * 100 + "%";
                }
                atrr2.text = value2;
            }
            
        }
        else if (equipSoulData.reallyLv > 0 && equipSoulData.reallyLv < equipSoulData.lv)
        {
            // The top section describes reallyLv using the cfgSoul2 row and template soul1016.
            m_oTips2.SetActive(true);
            //上半部分
            UILabel labelTop = m_oTipsBtn.transform.FindChild("Frame2/Top/Label").GetComponent<UILabel>();
            string str1 = LanguageRead.TextById("soul1016");
            str1 = string.Format(str1, equipSoulData.reallyLv);
            labelTop.text = str1;

            //属性一
            UILabel atr1 = m_oTipsBtn.transform.FindChild("Frame2/Top/Atrr1Name").GetComponent<UILabel>();
            atr1.text = atr11;
            string value1 = string.Empty;
            // The values in this section come from cfgSoul2, the reallyLv row, while the name
            // above comes from cfgSoul.
            AttrEnum attrEnum1 = (AttrEnum)cfgSoul2.mainAttrID1;
            if (attrEnum1 == AttrEnum.ATTR_ARM_PEN || attrEnum1 == AttrEnum.ATTR_PR_PEN || attrEnum1 == AttrEnum.ATTR_MR_PEN)
            {
                value1 = "+" + (cfgSoul2.mainAttrVal1 - cfgSoul2.mainAttrFixedVal1);
            }
            else
            {
                value1 = "+" + (cfgSoul2.mainAttrVal1 - cfgSoul2.mainAttrFixedVal1) * 100 + "%";
            }
            UILabel atrr1 = m_oTipsBtn.transform.FindChild("Frame2/Top/Atrr1Value").GetComponent<UILabel>();
            atrr1.text = value1;

            UILabel atr2 = m_oTipsBtn.transform.FindChild("Frame2/Top/Atrr2Name").GetComponent<UILabel>();
            UILabel atrr2 = m_oTipsBtn.transform.FindChild("Frame2/Top/Atrr2Value").GetComponent<UILabel>();
            if (equipSoulData.isDoubleAttr == 0)
            {
                atr2.gameObject.SetActive(false);
                atrr2.gameObject.SetActive(false);
            }
            else if (equipSoulData.isDoubleAttr == 1)
            {
                atr2.gameObject.SetActive(true);
                atrr2.gameObject.SetActive(true);

                atr2.text = atr22;
                string value2 = string.Empty;
                AttrEnum attrEnum2 = (AttrEnum)cfgSoul2.mainAttrID2;
                if (attrEnum2 == AttrEnum.ATTR_ARM_PEN || attrEnum2 == AttrEnum.ATTR_PR_PEN || attrEnum2 == AttrEnum.ATTR_MR_PEN)
                {
                    value2 = "+" + (cfgSoul2.mainAttrVal2 - cfgSoul2.mainAttrFixedVal2);
                }
                else
                {
                    value2 = "+" + (cfgSoul2.mainAttrVal2 - cfgSoul2.mainAttrFixedVal2) * 100 + "%";
                }
                atrr2.text = value2;
            }
            

            //下半部分
            UILabel labelBottom = m_oTipsBtn.transform.FindChild("Frame2/Bottom/Label").GetComponent<UILabel>();
            // The bottom section repeats the Frame1 layout for lv, using cfgSoul and template
            // soul1015.
            string str2 = LanguageRead.TextById("soul1015");
            str2 = string.Format(str2, equipSoulData.lv);
            labelBottom.text = str2;

            //属性1
            UILabel atr21 = m_oTipsBtn.transform.FindChild("Frame2/Bottom/Atrr1Name").GetComponent<UILabel>();
            atr21.text = atr11;
            string value21 = string.Empty;
            AttrEnum attrEnum21 = (AttrEnum)cfgSoul.mainAttrID1;
            if (attrEnum21 == AttrEnum.ATTR_ARM_PEN || attrEnum21 == AttrEnum.ATTR_PR_PEN || attrEnum21 == AttrEnum.ATTR_MR_PEN)
            {
                value21 = "+" + (cfgSoul.mainAttrVal1 - cfgSoul.mainAttrFixedVal1);
            }
            else
            {
                value21 = "+" + (cfgSoul.mainAttrVal1 - cfgSoul.mainAttrFixedVal1) * 100 + "%";
            }
            UILabel atrr21 = m_oTipsBtn.transform.FindChild("Frame2/Bottom/Atrr1Value").GetComponent<UILabel>();
            atrr21.text = value21;
            //属性2
            UILabel atrName22 = m_oTipsBtn.transform.FindChild("Frame2/Bottom/Atrr2Name").GetComponent<UILabel>();
            UILabel atrr22 = m_oTipsBtn.transform.FindChild("Frame2/Bottom/Atrr2Value").GetComponent<UILabel>();
            if (equipSoulData.isDoubleAttr == 0)
            {
                atrName22.gameObject.SetActive(false);
                atrr22.gameObject.SetActive(false);
            }
            else if (equipSoulData.isDoubleAttr == 1)
            {
                atrName22.gameObject.SetActive(true);
                atrr22.gameObject.SetActive(true);

                atrName22.text = atr22;
                string value22 = string.Empty;
                AttrEnum attrEnum22 = (AttrEnum)cfgSoul.mainAttrID2;
                if (attrEnum22 == AttrEnum.ATTR_ARM_PEN || attrEnum22 == AttrEnum.ATTR_PR_PEN || attrEnum22 == AttrEnum.ATTR_MR_PEN)
                {
                    value22 = "+" + (cfgSoul.mainAttrVal2 - cfgSoul.mainAttrFixedVal2);
                }
                else
                {
                    value22 = "+" + (cfgSoul.mainAttrVal2 - cfgSoul.mainAttrFixedVal2) * 100 + "%";
                }
                atrr22.text = value22;
            }
        }
        else if (equipSoulData.reallyLv >= equipSoulData.lv)
        {
            m_oTips3.SetActive(true);
            UILabel labelTop = m_oTipsBtn.transform.FindChild("Frame3/Label").GetComponent<UILabel>();
            string str1 = LanguageRead.TextById("soul1016");
            str1 = string.Format(str1, equipSoulData.reallyLv);
            labelTop.text = str1;

            //属性一
            UILabel atr1 = m_oTipsBtn.transform.FindChild("Frame3/Atrr1Name").GetComponent<UILabel>();
            atr1.text = atr11;
            string value1 = string.Empty;
            AttrEnum attrEnun = (AttrEnum)cfgSoul2.mainAttrID1;
            if (attrEnun == AttrEnum.ATTR_ARM_PEN || attrEnun == AttrEnum.ATTR_PR_PEN || attrEnun == AttrEnum.ATTR_MR_PEN)
            {
                value1 = "+" + (cfgSoul2.mainAttrVal1 - cfgSoul2.mainAttrFixedVal1);
            }
            else
            {
                value1 = "+" + (cfgSoul2.mainAttrVal1 - cfgSoul2.mainAttrFixedVal1) * 100 + "%";
            }
            UILabel atrr1 = m_oTipsBtn.transform.FindChild("Frame3/Atrr1Value").GetComponent<UILabel>();
            atrr1.text = value1;

            UILabel atr2 = m_oTipsBtn.transform.FindChild("Frame3/Atrr2Name").GetComponent<UILabel>();
            UILabel atrr2 = m_oTipsBtn.transform.FindChild("Frame3/Atrr2Value").GetComponent<UILabel>();
            if (equipSoulData.isDoubleAttr == 0)
            {
                atr2.gameObject.SetActive(false);
                atrr2.gameObject.SetActive(false);
            }
            else if (equipSoulData.isDoubleAttr == 1)
            {
                atr2.gameObject.SetActive(true);
                atrr2.gameObject.SetActive(true);

                atr2.text = atr22;
                string value2 = string.Empty;
                AttrEnum attrEnum2 = (AttrEnum)cfgSoul2.mainAttrID2;
                if (attrEnum2 == AttrEnum.ATTR_ARM_PEN || attrEnum2 == AttrEnum.ATTR_PR_PEN || attrEnum2 == AttrEnum.ATTR_MR_PEN)
                {
                    value2 = "+" + (cfgSoul2.mainAttrVal2 - cfgSoul2.mainAttrFixedVal2);
                }
                else
                {
                    value2 = "+" + (cfgSoul2.mainAttrVal2 - cfgSoul2.mainAttrFixedVal2) * 100 + "%";
                }
                atrr2.text = value2;
            }
            UILabel labelBottom = m_oTipsBtn.transform.FindChild("Frame3/Label2").GetComponent<UILabel>();
            string str2 = string.Empty;
            // The top level is taken as the row count of the soul resource table minus one, e.g.
            // 31 rows gives 30. When lv equals it, soul1018 is shown; otherwise soul1017 is shown.
            int maxLv = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSoulRes>.dataMap.Count - 1;
            if (equipSoulData.lv == maxLv)
            {
                str2 = LanguageRead.TextById("soul1018");
            }
            else
            {
                str2 = LanguageRead.TextById("soul1017");
            }

            labelBottom.text = str2;
        }
    }

    //魂器tips提示
    private void HideTips()
    {
        // Called on release; it hides whichever frame ShowTips opened.
        m_oTips1.SetActive(false);
        m_oTips2.SetActive(false);
        m_oTips3.SetActive(false);
    }
}
