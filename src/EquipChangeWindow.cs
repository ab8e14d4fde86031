/*
 * Shows either an empty panel or the details of the equipment whose ID is in GameData.itemGuid,
 * built once in Start. An ID of 0 activates Container1 alone; any other ID activates Container2
 * and fills its children, found by path, from the equipment's record in equipBagListData. Quality,
 * gems, career, body part, score, main attribute and up to four bonus stats each drive one group
 * of labels or sprites. If the record is null, Container2 stays active with its children
 * untouched.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipChangeWindow : WindowBase
{
    void Awake()
    {
    
    }
	// Use this for initialization
	void Start () {
        
        GameObject container1 = transform.FindChild("Container1").gameObject;
        GameObject container2 = transform.FindChild("Container2").gameObject;
        if (Singleton<GameData>.Instance.itemGuid == 0)
        {		
            container1.SetActive(true);
            container2.SetActive(false);
        }
        else
        {
            container1.SetActive(false);
            container2.SetActive(true);

            int equipID = Singleton<GameData>.Instance.itemGuid;
            EquipBagData equipData=Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[equipID];
            if (equipData == null)
            {
                return;
            }
            // The null checks only cover a missing component; every path used below must exist
            // under Container2.
            UISprite icon = container2.transform.FindChild("ContainBg/Icon").GetComponent<UISprite>();
            if (icon!=null)
            {
                icon.spriteName=equipData.strIcon;
            }
            UISprite iconKuang = container2.transform.FindChild("ContainBg/IconKuang").GetComponent<UISprite>();
            if (iconKuang != null)
            {
                // Quality is 1-based: quality 1 reads the first entry of itemQualityPicNames, and
                // the same offset applies to itemQualityFontColor below.
                iconKuang.spriteName=Singleton<GameData>.Instance.itemQualityPicNames[equipData.iQuality-1];
            }
            // There are four gem slots, Gem1 to Gem4. Slots past gems.Count are hidden, and a slot
            // whose gem value is 0 keeps its frame but hides the inner sprite. For example, gems
            // [5, 0] show slot 1 filled, slot 2 empty, and slots 3 and 4 hidden.
            for (int i = 1; i <= 4; i++)
            {
                UISprite gem = container2.transform.FindChild("ContainBg/Gems/Gem"+i).GetComponent<UISprite>();
                if (gem != null)
                {
                    if (i <= equipData.gems.Count)
                    {
                        gem.gameObject.SetActive(true);

                        UISprite gemSprite=container2.transform.FindChild("ContainBg/Gems/Gem" + i+ "/Sprite").gameObject.GetComponent<UISprite>();
                        if (equipData.gems[i-1] != 0)
                        {
                            gemSprite.spriteName=equipData.gemIconNames[i-1];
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
            UILabel equipLv = container2.transform.FindChild("ContainBg/EquipLv").GetComponent<UILabel>();
            if (equipLv != null)
            {
                equipLv.text="LV."+equipData.iLv.ToString();
            }
            UISprite professionIcon =container2.transform.FindChild("ContainBg/Profession/Sprite").GetComponent<UISprite>();
            // A job type of 0 hides the whole profession group; any other value indexes
            // careerIconName directly.
            if (equipData.iJobType==0)
            {
                professionIcon.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                professionIcon.transform.parent.gameObject.SetActive(true);
                professionIcon.spriteName = PlayerData.careerIconName[equipData.iJobType];
            }

            UILabel partType = container2.transform.FindChild("ContainBg/PartBg/PartType").GetComponent<UILabel>();
            if (partType != null)
            {
                // The body part picks a text key by offset from 209, e.g. part type 2 reads
                // "Basic_211".
                partType.text=LanguageRead.TextById("Basic_"+(209+equipData.iBodyPartType).ToString());
            }
            UILabel gradeName= container2.transform.FindChild("ContainBg/GradeBg/Name").GetComponent<UILabel>();
            if (gradeName != null)
            {
                gradeName.text = LanguageRead.TextById("Basic_201");
            }
            UILabel gradeValue = container2.transform.FindChild("ContainBg/GradeBg/Value").GetComponent<UILabel>();
            if (gradeValue != null)
            {
                gradeValue.text=equipData.iScore.ToString();
            }

            UILabel equipName = container2.transform.FindChild("ContainBg/EquipName").GetComponent<UILabel>();
            if (equipName != null)
            {
                equipName.text=Singleton<GameData>.Instance.itemQualityFontColor[equipData.iQuality-1]+equipData.strName;
            }
            UILabel strenLv = container2.transform.FindChild("ContainBg/StrenLv").GetComponent<UILabel>();
            if (strenLv != null)
            {
                strenLv.text="+"+equipData.iStrenLv.ToString();
            }
            

            string mainName=string.Empty;
            string mainValue=string.Empty;
            // A second main attribute ID above 0 switches the display to a range under the
            // "Basic_209" label, e.g. values 120 and 150 show "[120-150]". Otherwise the first
            // ID's name is looked up in attrDictionary and must be present there.
            if (equipData.iMainAttrId2>0)
            {
                mainName=LanguageRead.TextById("Basic_209");
                mainValue =  "[" + equipData.iMainAttrId1Val.ToString() + "-" + equipData.iMainAttrId2Val.ToString() + "]";
            }
            else
            {
                Dictionary<int,AttrData> attrDic=Singleton<GameData>.Instance.attrDictionary;
                mainName=LanguageRead.TextById(attrDic[equipData.iMainAttrId1].strAttrName);
                mainValue = equipData.iMainAttrId1Val.ToString();
            }
            UILabel mName = container2.transform.FindChild("ContainBg/MainBg/MainName").GetComponent<UILabel>();
            if (mName != null)
            {
                mName.text=mainName;
            }
            UILabel mValue = container2.transform.FindChild("ContainBg/MainBg/MainValue").GetComponent<UILabel>();
            if (mValue != null)
            {
                mValue.text = mainValue;
            }
            

            // Bonus stats are gathered in the fixed order iSTRValue, iAGIValue, iINTValue,
            // iSTAValue, keeping only values above 0, with their names kept in a parallel list at
            // the same positions.
            List<string> attrNameList=new List<string>();
            attrNameList.Clear();
            List<int> attrValue3List=new List<int>();
            attrValue3List.Clear();

            int value = 0;
            value = equipData.iSTRValue;
            if (value > 0)
            {
                attrValue3List.Add(value);
                attrNameList.Add(LanguageRead.TextById("Basic_1"));
            }
            int value2 = 0;
            value2 = equipData.iAGIValue;
            if (value2 > 0)
            {
                attrValue3List.Add(value2);
                attrNameList.Add(LanguageRead.TextById("Basic_2"));
            }
            int value3 = 0;
            value3 = equipData.iINTValue;
            if (value3 > 0)
            {
                attrValue3List.Add(value3);
                attrNameList.Add(LanguageRead.TextById("Basic_3"));
            }
            int value4 = 0;
            value4 = equipData.iSTAValue;
            if (value4 > 0)
            {
                attrValue3List.Add(value4);
                attrNameList.Add(LanguageRead.TextById("Basic_4"));
            }

            // Fills Text1..Text4 and Value1..Value4 from the packed lists and hides unused slots.
            // For example, iSTRValue 0, iAGIValue 12, iINTValue 0 and iSTAValue 8 give slot 1
            // "+12" and slot 2 "+8", and hide slots 3 and 4.
            for (int i = 1; i < 5; i++)
            {
                UILabel attrName=container2.transform.FindChild("ContainBg/Text" + i).GetComponent<UILabel>();
                UILabel attrValue=container2.transform.FindChild("ContainBg/Value" + i).GetComponent<UILabel>();
                if (i > attrValue3List.Count)
                {
                    attrName.gameObject.SetActive(false);
                    attrValue.gameObject.SetActive(false);
                }
                else
                {
                    // Name and value are both prefixed with the quality colour string, so they
                    // share the item name's colour.
                    attrName.text = Singleton<GameData>.Instance.itemQualityFontColor[equipData.iQuality-1]+attrNameList[i-1];
                    attrValue.text = Singleton<GameData>.Instance.itemQualityFontColor[equipData.iQuality-1]+"+"+ attrValue3List[i-1];
                }
            }
        }
	}
}
