/*
 * Draws one equipment row in a selection list and handles its button or toggle. The owner sets
 * iEquipId and type before Start, which fills the row from equipBagListData like EquipChangeWindow
 * does. When the row replaces worn equipment, Start also adds each bonus stat's difference from
 * the piece in GameData.itemGuid. The row type decides whether GetBtn or ChooseToggle is shown.
 * gotoTransformWindow acts on the button, while SmeltChoose and ChooseToggleUpdate keep the
 * toggle, equipSmeltKeyListCopy and smeltChooseDictionary in step, with at most six pieces chosen.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipChooseItem : MonoBehaviour {
    /// <summary>
    /// Must be assigned before Start, which uses it as the key into equipBagListData.
    /// </summary>
    public int iEquipId { get; set; }

    /// <summary>
    /// Makes SmeltChoose ignore its first call; Awake resets it to true.
    /// </summary>
    bool m_bFirst=true;

    /// <summary>
    /// Must be set before Start; it picks exchange mode, which control is shown and what the click
    /// handlers do.
    /// </summary>
    public EquipChooseItemType type { get; set; }

    private EquipBagData m_equipBagData;

    /// <summary>
    /// True only when the row type is equipChange, itemGuid is above 0 and that worn piece's record
    /// is found; then the value labels also show the difference.
    /// </summary>
    private bool m_bExchange;     //是否替换装备
    // Use this for initialization
    void Awake()
    {
        m_bFirst = true;
    }

	void Start () {

        Debug.Log("************************  EquipID:"+iEquipId+"*****************************");
        
        m_equipBagData = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[iEquipId];
        // A missing record stops Start before any child is filled or any button or toggle is set
        // up, and the guide is not started.
        if (m_equipBagData == null)
        {
            return;
        }
        UISprite icon = transform.FindChild("LeftBg/Icon").GetComponent<UISprite>();
        if (icon != null)
        {
            icon.spriteName = m_equipBagData.strIcon;
        }
        UISprite iconKuang = transform.FindChild("LeftBg/IconKuang").GetComponent<UISprite>();
        if (iconKuang != null)
        {
            // Quality is 1-based here too: quality 1 reads index 0 of itemQualityPicNames and of
            // itemQualityFontColor.
            iconKuang.spriteName = Singleton<GameData>.Instance.itemQualityPicNames[m_equipBagData.iQuality - 1];
        }
        // Same gem slot rules as the detail panel: slots past gems.Count are hidden, and a zero
        // gem keeps the frame without the inner sprite.
        for (int i = 1; i <= 4; i++)
        {
            UISprite gem = transform.FindChild("LeftBg/Gems/Gem" + i).GetComponent<UISprite>();
            if (gem != null)
            {
                if (i <= m_equipBagData.gems.Count)
                {
                    gem.gameObject.SetActive(true);

                    UISprite gemSprite = transform.FindChild("LeftBg/Gems/Gem" + i + "/Sprite").gameObject.GetComponent<UISprite>();
                    if (m_equipBagData.gems[i - 1] != 0)
                    {
                        gemSprite.spriteName = m_equipBagData.gemIconNames[i - 1];
                        gemSprite.gameObject.SetActive(true);
                    }
                    else
                    {
                        gemSprite.gameObject.SetActive(false);
                    }
                }
                else
                {
                    gem.gameObject.SetActive(false);
                }
            }

        }
        UILabel equipLv = transform.FindChild("LeftBg/EquipLv").GetComponent<UILabel>();
        if (equipLv != null)
        {
            equipLv.text = "LV." + m_equipBagData.iLv.ToString();
        }
        UISprite professionIcon = transform.FindChild("LeftBg/Profession/Sprite").GetComponent<UISprite>();
        if (m_equipBagData.iJobType == 0)
        {
            professionIcon.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            professionIcon.transform.parent.gameObject.SetActive(true);
            professionIcon.spriteName = PlayerData.careerIconName[m_equipBagData.iJobType];
        }

        UILabel partType = transform.FindChild("LeftBg/PartBg/PartType").GetComponent<UILabel>();
        if (partType != null)
        {
            // The text key is "Basic_" plus 209 plus the body part, e.g. part 3 reads "Basic_212".
            partType.text = LanguageRead.TextById("Basic_" + (209 + m_equipBagData.iBodyPartType).ToString());
        }
        UILabel gradeName = transform.FindChild("LeftBg/GradeBg/Name").GetComponent<UILabel>();
        if (gradeName != null)
        {
            gradeName.text = LanguageRead.TextById("Basic_201");
        }
        UILabel gradeValue = transform.FindChild("LeftBg/GradeBg/Value").GetComponent<UILabel>();
        if (gradeValue != null)
        {
            gradeValue.text = m_equipBagData.iScore.ToString();
        }

        UILabel equipName = transform.FindChild("EquipName").GetComponent<UILabel>();
        if (equipName != null)
        {
            equipName.text = Singleton<GameData>.Instance.itemQualityFontColor[m_equipBagData.iQuality - 1] + m_equipBagData.strName;
        }
        UILabel strenLv = transform.FindChild("StrengthLv").GetComponent<UILabel>();
        if (strenLv != null)
        {
            strenLv.text = "+" + m_equipBagData.iStrenLv.ToString();
        }


        string mainName = string.Empty;
        string mainValue = string.Empty;
        // A second main attribute ID above 0 shows a "[min-max]" range; otherwise the first ID
        // must exist in attrDictionary for its name.
        if (m_equipBagData.iMainAttrId2 > 0)
        {
            mainName = LanguageRead.TextById("Basic_209");
            mainValue = "[" + m_equipBagData.iMainAttrId1Val.ToString() + "-" + m_equipBagData.iMainAttrId2Val.ToString() + "]";
        }
        else
        {
            var attrDic = Singleton<GameData>.Instance.attrDictionary;
            mainName = LanguageRead.TextById(attrDic[m_equipBagData.iMainAttrId1].strAttrName);
            mainValue = m_equipBagData.iMainAttrId1Val.ToString();
        }
        UILabel mName = transform.FindChild("MainBg/MainName").GetComponent<UILabel>();
        if (mName != null)
        {
            mName.text = mainName;
        }
        UILabel mValue = transform.FindChild("MainBg/MainValue").GetComponent<UILabel>();
        if (mValue != null)
        {
            mValue.text = mainValue;
        }


        List<string> attrNameList = new List<string>();
        attrNameList.Clear();
        List<int> attrValue3List = new List<int>();
        attrValue3List.Clear();
        List<int> attrValueCostumeList = new List<int>();
        attrValueCostumeList.Clear();
        List<int> attrValueChangeList = new List<int>();
        attrValueChangeList.Clear();

        if (type == EquipChooseItemType.EquipChooseItemType_equipChange && Singleton<GameData>.Instance.itemGuid > 0)
        {
            m_bExchange = true;
        }
        else
        {
            m_bExchange = false;
        }
        // Reads the worn piece's four bonus stats into attrValueCostumeList at fixed positions 0
        // to 3 (iSTRValue, iAGIValue, iINTValue, iSTAValue), so the checks below can index it by
        // stat regardless of which stats are positive.
        if (m_bExchange)
        {
            EquipBagData equipData = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[Singleton<GameData>.Instance.itemGuid];
            if (equipData != null)
            {
                attrValueCostumeList.Add(equipData.iSTRValue);
                attrValueCostumeList.Add(equipData.iAGIValue);
                attrValueCostumeList.Add(equipData.iINTValue);
                attrValueCostumeList.Add(equipData.iSTAValue);
            }
            else
            {
                m_bExchange = false;
            }
        }

        // Each positive stat appends to the value and name lists and, in exchange mode, to
        // attrValueChangeList, so all three stay aligned by slot. The difference is this row's
        // value minus the worn value, e.g. iSTRValue 30 here against 45 worn gives -15.
        int value = 0;
        value = m_equipBagData.iSTRValue;
        if (value > 0)
        {
            attrValue3List.Add(value);
            attrNameList.Add(LanguageRead.TextById("Basic_1"));
            if (m_bExchange)
            {
                int changeValue = value - attrValueCostumeList[0];
                attrValueChangeList.Add(changeValue);
            }
        }
        int value2 = 0;
        value2 = m_equipBagData.iAGIValue;
        if (value2 > 0)
        {
            attrValue3List.Add(value2);
            attrNameList.Add(LanguageRead.TextById("Basic_2"));
            if (m_bExchange)
            {
                int changeValue = value2 - attrValueCostumeList[1];
                attrValueChangeList.Add(changeValue);
            }
        }
        int value3 = 0;
        value3 = m_equipBagData.iINTValue;
        if (value3 > 0)
        {
            attrValue3List.Add(value3);
            attrNameList.Add(LanguageRead.TextById("Basic_3"));
            if (m_bExchange)
            {
                int changeValue = value3 - attrValueCostumeList[2];
                attrValueChangeList.Add(changeValue);
            }
        }
        int value4 = 0;
        value4 = m_equipBagData.iSTAValue;
        if (value4 > 0)
        {
            attrValue3List.Add(value4);
            attrNameList.Add(LanguageRead.TextById("Basic_4"));
            if (m_bExchange)
            {
                int changeValue = value4 - attrValueCostumeList[3];
                attrValueChangeList.Add(changeValue);

            }
        }

        // Slots past the number of positive stats are hidden; the rest show the quality-coloured
        // value, e.g. iAGIValue 12 and iSTAValue 8 fill slots 1 and 2.
        for (int i = 1; i < 5; i++)
        {
            UILabel attrName = transform.FindChild("FirstBg/Text" + i).GetComponent<UILabel>();
            UILabel attrValue = transform.FindChild("FirstBg/Value" + i).GetComponent<UILabel>();
            if (i > attrValue3List.Count)
            {
                attrName.gameObject.SetActive(false);
                attrValue.gameObject.SetActive(false);
            }
            else
            {
                attrName.text = Singleton<GameData>.Instance.itemQualityFontColor[m_equipBagData.iQuality - 1] + attrNameList[i - 1];
                attrValue.text = Singleton<GameData>.Instance.itemQualityFontColor[m_equipBagData.iQuality - 1] + "+" + attrValue3List[i - 1];
                if (m_bExchange)
                {
                    string str = Singleton<GameData>.Instance.itemQualityFontColor[m_equipBagData.iQuality - 1] + "+" + attrValue3List[i - 1];
                    string strChangeResidingValue;
                    // A negative difference shows in red as "( -15 )"; zero or more shows in green
                    // with a plus, e.g. "( +0 )".
                    if (attrValueChangeList[i - 1] < 0)
                    {
                        strChangeResidingValue = "[dd0000]  ( " + attrValueChangeList[i - 1] + " )";
                    }
                    else
                    {
                        strChangeResidingValue = "[13710f]  ( +" + attrValueChangeList[i - 1] + " )";
                    }

                    attrValue.text = str + strChangeResidingValue;
                    Vector3 attrValuePos = attrValue.transform.localPosition;
                    // Moves the value label 80 units left to make room for the appended
                    // difference; this runs once per Start for each shown slot.
                    attrValue.transform.localPosition = new Vector3(attrValuePos.x - 80, attrValuePos.y, attrValuePos.z);
                }
            }
        }

        GameObject toggleGo1 = transform.FindChild("GetBtn").gameObject;
        GameObject toggleGo2 = transform.FindChild("ChooseToggle").gameObject;
        // equipChange and equipChoose rows show the GetBtn button; smeltChoose rows show the
        // toggle instead, and other types change neither.
        switch (type)
        {
            case EquipChooseItemType.EquipChooseItemType_equipChange:
            case EquipChooseItemType.EquipChooseItemType_equipChoose:
                toggleGo1.SetActive(true);
                toggleGo2.SetActive(false);
                break;
            case EquipChooseItemType.EquipChooseItemType_smeltChoose:
                toggleGo1.SetActive(false);
                toggleGo2.SetActive(true);
                // The toggle starts from this piece's entry in smeltChooseDictionary, keyed by
                // iUId, which must be present. Once six pieces are chosen, unchosen rows hide
                // their toggle so a seventh cannot be picked.
                bool sign = Singleton<GameData>.Instance.smeltChooseDictionary[m_equipBagData.iUId];
                UIToggle chooseTog = toggleGo2.GetComponent<UIToggle>();
                chooseTog.value = sign;
                if (Singleton<GameData>.Instance.equipSmeltKeyListCopy.Count == 6&&!sign)
                {
                    toggleGo2.SetActive(false);
                }
                break;
            default:
                break;
        }
        // Runs at the end of every row's Start that gets this far, with the EquipChangeWindow ID
        // regardless of row type.
        Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.EquipChangeWindow);
	}

    /// <summary>
    /// Re-syncs the toggle after the chosen set changes elsewhere: it mirrors smeltChooseDictionary
    /// and, unlike Start, shows the toggle again once fewer than six are chosen. Other row types
    /// are left as they are.
    /// </summary>
    public void ChooseToggleUpdate()
    {
        GameObject toggleGo2 = transform.FindChild("ChooseToggle").gameObject;
        if (type == EquipChooseItemType.EquipChooseItemType_smeltChoose)
        {
            bool sign = Singleton<GameData>.Instance.smeltChooseDictionary[m_equipBagData.iUId];
            var chooseTog = toggleGo2.GetComponent<UIToggle>();
            chooseTog.value = sign;
            if (Singleton<GameData>.Instance.equipSmeltKeyListCopy.Count == 6 && !sign)
            {
                toggleGo2.SetActive(false);
            }
            else
            {
                toggleGo2.SetActive(true);
            }
        }
    }

    #region unity本身的响应事件

    /// <summary>
    /// 切换目标
    /// </summary>
    public void gotoTransformWindow()
    {
        // Only equipChange and equipChoose rows act; other types do nothing.
        switch (type)
        {
            case EquipChooseItemType.EquipChooseItemType_equipChange:
                // When the current role ID equals the player's account ID, the piece is worn by
                // the player; otherwise it goes to a mercenary slot with OperateType.EQUIP. Both
                // requests carry iRoleID and iEquipId, and the change window closes right after
                // sending, without waiting for a reply.
                if (Singleton<GameData>.Instance.iRoleID == Singleton<GameData>.Instance.playerData.iAccId)
                {
                    Singleton<EquipLogic>.Instance.SendWareEquip(Singleton<GameData>.Instance.iRoleID,iEquipId);
                }
                else
                {
                    Singleton<EquipLogic>.Instance.SendMercenarySlotEquip(Singleton<GameData>.Instance.iRoleID, (byte)OperateType.EQUIP, iEquipId);
                }
                Singleton<UIManager>.Instance.removeWindowByName(Singleton<UIManager>.Instance.getWindow<EquipChangeWindow>().gameObject.name);
                Debug.Log("change equip");
                break;
            case EquipChooseItemType.EquipChooseItemType_equipChoose:
                // itemGuid is set before TransformWindow opens; DeftNumsWindow and
                // EquipChangeWindow read this same field to pick their equipment.
                Singleton<GameData>.Instance.itemGuid=iEquipId;
                Singleton<UIManager>.Instance.openDialogWindow<TransformWindow>();
                Singleton<UIManager>.Instance.removeWindowByName(Singleton<UIManager>.Instance.getWindow<TransfChsWindow>().gameObject.name);
                Debug.Log("gotoTransformWindow");
                break;
            default:
                break;
        }
        
    }

    /// <summary>
    /// Handles a toggle change for smeltChoose rows, swallowing the first call after Awake. A
    /// checked toggle appends iEquipId to equipSmeltKeyListCopy and marks it true only while fewer
    /// than six are chosen; with six already chosen, the check is not recorded. An unchecked toggle
    /// removes the first matching entry and marks it false. Afterwards the enclosing
    /// AddSmeltChooseItem refreshes its tabs and SmeltChsWindow updates its count.
    /// </summary>
    public void SmeltChoose()
    {
        if (m_bFirst)
        {
            m_bFirst = false;
            return;
        }
        if (type == EquipChooseItemType.EquipChooseItemType_smeltChoose)
        {
            UIToggle chooseTog = transform.FindChild("ChooseToggle").GetComponent<UIToggle>();
            if (chooseTog.value)
            {
                if (Singleton<GameData>.Instance.equipSmeltKeyListCopy.Count < 6)
                {
                    Singleton<GameData>.Instance.equipSmeltKeyListCopy.Add(iEquipId);
                    Singleton<GameData>.Instance.smeltChooseDictionary[iEquipId] = true;
                }
            }
            else
            {
                for (int i = 0; i < Singleton<GameData>.Instance.equipSmeltKeyListCopy.Count; i++)
                {
                    if (Singleton<GameData>.Instance.equipSmeltKeyListCopy[i] == iEquipId)
                    {
                        Singleton<GameData>.Instance.equipSmeltKeyListCopy.RemoveAt(i);
                        Singleton<GameData>.Instance.smeltChooseDictionary[iEquipId] = false;
                        break;
                    }
                }
            }
            // The search starts from the parent and goes upward, so this row's own components are
            // skipped.
            AddSmeltChooseItem chooseItem = transform.parent.GetComponentInParent<AddSmeltChooseItem>();
            if (chooseItem != null)
            {
                chooseItem.TabUpdateItems();
            }
            // Assumes SmeltChsWindow is open whenever a smelt row changes.
            Singleton<UIManager>.Instance.getWindow<SmeltChsWindow>().SetNum();
        }
    }

#endregion
}
