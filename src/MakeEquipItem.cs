/*
 * Fills an equipment preview card from the item configuration table alone, given a config item id.
 * ShowUI looks the id up in R2CfgItem, then writes the icon, quality frame, level, name, body
 * part, main attribute and four random-attribute rows into fixed child paths under Equip. Grade
 * and random-attribute values are shown as ??? placeholders, with the configured range next to
 * them, and the strengthen level is always shown as +0. Nothing is kept between calls, so ShowUI
 * can be called again for another id.
 */
using UnityEngine;
using drpg;
using System;
using System.Collections.Generic;
using R2;
using OBRANOR.Config;
using R2.DataTable;
using Logic;

public class MakeEquipItem : MonoBehaviour
{



    public MakeEquipItem()
    { }

    // Use this for initialization
    void Awake()
    {

        
    }

    // Use this for initialization
    void Start()
    {
        

    }

    /// <summary>
    /// Returns without touching the card when the id has no config row.
    /// </summary>
    public void ShowUI(Int16 theItemID)
    {
        R2CfgItem tiCfgItem = DictionaryExtend.Get<int, R2CfgItem>(R2ConfigBase<int, R2CfgItem>.dataMap, theItemID);
        if (tiCfgItem == null)
        {
            return;
        }


        UISprite equipIcon = this.transform.FindChild("Equip/Top/Icon").GetComponent<UISprite>();
        if (equipIcon != null)
        {
            equipIcon.spriteName = tiCfgItem.icon;
        }
        UISprite equipIconKuang = this.transform.FindChild("Equip/Top/IconKuang").GetComponent<UISprite>();
        if (equipIconKuang != null)
        {
            // Quality is 1-based: quality 1 selects index 0 of the quality picture names, and the
            // same index picks the name colour prefix below.
            equipIconKuang.spriteName = Singleton<GameData>.Instance.itemQualityPicNames[tiCfgItem.quality - 1];
        }
        UILabel equipLv = this.transform.FindChild("Equip/Top/EquipLv").GetComponent<UILabel>();
        if (equipLv != null)
        {
            equipLv.text = "LV." + tiCfgItem.lv;
        }

        UILabel equipName = this.transform.FindChild("Equip/Top/NameBg/EquipName").GetComponent<UILabel>();
        if (equipName != null)
        {
            equipName.text = Singleton<GameData>.Instance.itemQualityFontColor[tiCfgItem.quality - 1] + LanguageRead.TextById(tiCfgItem.lanNameID);

        }
        UILabel strengthLv = this.transform.FindChild("Equip/Top/NameBg/StrengthLv").GetComponent<UILabel>();
        if (strengthLv != null)
        {
            strengthLv.text = "+" + 0;
        }
        UISprite professionSprite = this.transform.FindChild("Equip/Top/Profession/Sprite").GetComponent<UISprite>();
        // A jobType of 0 hides the whole Profession group (the sprite's parent). Any other value
        // shows the group and indexes careerIconName directly by jobType.
        if (tiCfgItem.jobType == 0)
        {
            professionSprite.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            professionSprite.transform.parent.gameObject.SetActive(true);
            professionSprite.spriteName = PlayerData.careerIconName[tiCfgItem.jobType];
        }

        UILabel partType = this.transform.FindChild("Equip/Top/PartBg/PartType").GetComponent<UILabel>();
        if (partType != null)
        {
            // The localization key is built from an offset plus the body part; for example,
            // bodyParts 3 gives the key Basic_212.
            partType.text = LanguageRead.TextById("Basic_" + (209 + tiCfgItem.bodyParts));
        }
        UILabel gradeName = this.transform.FindChild("Equip/Top/GradeBg/Name").GetComponent<UILabel>();
        if (gradeName != null)
        {



            gradeName.text = LanguageRead.TextById("Basic_201");

        }
        UILabel gradeValue = this.transform.FindChild("Equip/Top/GradeBg/Value").GetComponent<UILabel>();
        if (gradeValue != null)
        {
            // The grade value is a fixed placeholder; only the grade caption above comes from
            // localization.
            gradeValue.text = "???";
        }

        string TheAttrName = string.Empty;
        string TheAttrValue = string.Empty;

        // A second main attribute id switches to a range display: the caption comes from one
        // localized key and the value reads as a bracketed pair, e.g. mainAttrVal1 10 and
        // mainAttrVal2 20 give [10-20]. Otherwise the caption is the name of mainAttrID1 from the
        // attribute dictionary, and only mainAttrVal1 is shown.
        if (tiCfgItem.mainAttrID2 > 0)
        {
            TheAttrName = LanguageRead.TextById("Basic_209");
            TheAttrValue = "[" + tiCfgItem.mainAttrVal1 + "-" + tiCfgItem.mainAttrVal2 + "]";
        }
        else
        {
            Dictionary<int, AttrData> m_attrDictionary = Singleton<GameData>.Instance.attrDictionary;
            TheAttrName = LanguageRead.TextById(m_attrDictionary[tiCfgItem.mainAttrID1].strAttrName);
            TheAttrValue = tiCfgItem.mainAttrVal1.ToString();
        }
        UILabel mainName = this.transform.FindChild("Equip/Top/MainName").GetComponent<UILabel>();
        if (mainName != null)
        {
            mainName.text = TheAttrName;
        }
        UILabel mainValue = this.transform.FindChild("Equip/Top/MainValue").GetComponent<UILabel>();
        if (mainValue != null)
        {
            mainValue.text = TheAttrValue;
        }


        // rdmAttr must hold at least two entries: the first is the minimum and the second the
        // maximum. This one range is shown on all four random-attribute rows.
        Int32 TempMinAttr = tiCfgItem.rdmAttr[0];
        Int32 TempMaxAttr = tiCfgItem.rdmAttr[1];

        UILabel attr1 = this.transform.FindChild("Equip/Center/Text1").GetComponent<UILabel>();
        if (attr1 != null)
        {
            attr1.text = LanguageRead.TextById("Basic_1");
        }
        UILabel attrValue1 = this.transform.FindChild("Equip/Center/Value1").GetComponent<UILabel>();
        if (attrValue1 != null)
        {
            // Each row shows an unknown amount followed by the range; for example, rdmAttr 5 and
            // 15 give +???(5-15).
            attrValue1.text = "+???";
            attrValue1.text += "(" + TempMinAttr + "-" + TempMaxAttr + ")";
        }

        UILabel attr2 = this.transform.FindChild("Equip/Center/Text2").GetComponent<UILabel>();
        if (attr2 != null)
        {
            attr2.text = LanguageRead.TextById("Basic_2");
        }
        UILabel attrValue2 = this.transform.FindChild("Equip/Center/Value2").GetComponent<UILabel>();
        if (attrValue2 != null)
        {
            attrValue2.text = "+???";
            attrValue2.text += "(" + TempMinAttr + "-" + TempMaxAttr + ")";
        }


        UILabel attr3 = this.transform.FindChild("Equip/Center/Text3").GetComponent<UILabel>();
        if (attr3 != null)
        {
            attr3.text = LanguageRead.TextById("Basic_3");
        }
        UILabel attrValue3 = this.transform.FindChild("Equip/Center/Value3").GetComponent<UILabel>();
        if (attrValue3 != null)
        {
            attrValue3.text = "+???";
            attrValue3.text += "(" + TempMinAttr + "-" + TempMaxAttr + ")";
        }

        UILabel attr4 = this.transform.FindChild("Equip/Center/Text4").GetComponent<UILabel>();
        if (attr4 != null)
        {
            attr4.text = LanguageRead.TextById("Basic_4");
        }
        UILabel attrValue4 = this.transform.FindChild("Equip/Center/Value4").GetComponent<UILabel>();
        if (attrValue4 != null)
        {
            attrValue4.text = "+???";
            attrValue4.text += "(" + TempMinAttr + "-" + TempMaxAttr + ")";
        }



    }

}
