/*
 * Builds the equipment detail panel as a vertical list of rows inside a UIGrid. ShowUI picks the
 * EquipBagData to show from GameData, based on equipSign and itemGuid, and then calls
 * GridAddItems. GridAddItems waits for the row prefab to be cached and walks 26 fixed row slots in
 * order: score, main attribute, base stats, gems and soul attributes. Each slot either fills a
 * prefab instance and parents it to the grid, or destroys the instance, so hidden rows leave no
 * gaps. SoulSign and repeated equipSign checks decide whether the soul rows appear; those rows
 * read EquipSoulData keyed by body part.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using R2;

public class AddEquipDetailItem : MonoBehaviour 
{
    /// <summary>
    /// Container for the rows. Its existing children are destroyed at the start of every rebuild,
    /// and each kept row is parented to it.
    /// </summary>
    public UIGrid gridObject;
    /// <summary>
    /// The equipment the panel describes. ShowUI sets it and every case in GridAddItems reads it,
    /// so it must be non-null by the time the cache callback runs.
    /// </summary>
    private EquipBagData m_equipBagData;
    void Awake() 
    {
    }
    // Use this for initialization
    void Start()
    {
        // Builds the rows once when the component starts. ShowUI reads GameData at that moment, so
        // equipSign and itemGuid must already be set.
        ShowUI();
    }

    /// <summary>
    /// Chooses where the equipment comes from, based on GameData.equipSign, and then rebuilds the
    /// grid. Any sign other than 1, 2 or 3 leaves m_equipBagData unchanged, so the rebuild shows
    /// whichever item was chosen before.
    /// </summary>
    public void ShowUI() 
    {
        if (Singleton<GameData>.Instance.equipSign == 1) //自己
        {
            int iGuid = Singleton<GameData>.Instance.itemGuid;
            // This is a dictionary indexer, so itemGuid must be a key of the bag. Otherwise a
            // KeyNotFoundException is thrown before any row is built.
            m_equipBagData = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[iGuid];
        }
        else if (Singleton<GameData>.Instance.equipSign == 2) //好友
        {
            int iGuid = Singleton<GameData>.Instance.itemGuid;
            // Friend equipment is looked up by the same itemGuid, but in the friend data rather
            // than in the player's bag.
            m_equipBagData = Singleton<GameData>.Instance.friendData.FindEquipData(iGuid);
        }
        else if (Singleton<GameData>.Instance.equipSign == 3)  //商店
        {
            // This path depends on EquipDetailWindow already holding its own m_equipBagData when
            // this component runs.
            m_equipBagData = Singleton<UIManager>.Instance.getWindow<EquipDetailWindow>().m_equipBagData;
        } 
        GridAddItems();
    }

    void GridAddItems()
    {
        // All rows are created inside the cache callback, so the grid is filled only once the
        // prefab is available. The loop below then draws each row from the cache by the same path.
        Singleton<AssetCacheMgr>.Instance.CacheAsset("Prefabs/EquipDetailItem.prefab", (success) => {
            //清除所有gridObject下的子对象
            for (int i = 0; i < gridObject.transform.childCount; ++i)
            {
                // Destroy is deferred to the end of the frame. childCount therefore does not
                // shrink during this loop, and every old row is visited once.
                GameObject childObj = gridObject.transform.GetChild(i).gameObject;
                Destroy(childObj);
                // Marks the grid to lay itself out again after the removed rows are gone.
                gridObject.GetComponent<UIGrid>().repositionNow = true;
            }

            // The slot index fixes both the content and the position of a row. Slots 0 to 4 form
            // the score section, 5 to 10 the base stats, 11 to 20 the gems, and 21 to 25 the soul
            // rows. A slot with nothing to show destroys its instance and continues, which skips
            // the parenting at the bottom of the loop.
            for (int i = 0; i < 26; ++i)
            {
                GameObject gameObj = Singleton<AssetCacheMgr>.Instance.GetInstance<GameObject>("Prefabs/EquipDetailItem.prefab");
                // Every part of the row is hidden first, so the case below only switches on the
                // parts it uses. Any part a case leaves alone stays hidden.
                gameObj.GetComponent<EquipDetailItem>().setTitleLabel(false, string.Empty);
                gameObj.GetComponent<EquipDetailItem>().setImg(false, string.Empty);
                gameObj.GetComponent<EquipDetailItem>().setText1Label(false, string.Empty);
                gameObj.GetComponent<EquipDetailItem>().setText2Label(false, string.Empty);
                gameObj.GetComponent<EquipDetailItem>().setText3Label(false, string.Empty);
                gameObj.GetComponent<EquipDetailItem>().setValue1Label(false, string.Empty);
                gameObj.GetComponent<EquipDetailItem>().setValue2Label(false, string.Empty);
                gameObj.GetComponent<EquipDetailItem>().setValue3Label(false, string.Empty);
                gameObj.GetComponent<EquipDetailItem>().setValue4Label(false, string.Empty);
                gameObj.GetComponent<EquipDetailItem>().setValue5Label(false, string.Empty);
                gameObj.GetComponent<EquipDetailItem>().setTipsBtn(false, 0);
                switch (i)
                {
                    case 0:
                        // Slot 0 is a title-only header row above the score rows.
                        gameObj.GetComponent<EquipDetailItem>().setTitleLabel(true, LanguageRead.TextById("Basic_204"));
                        break;
                    case 1:
                        gameObj.GetComponent<EquipDetailItem>().setImg(true, "B_ShuXing1");
                        gameObj.GetComponent<EquipDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_201"));
                        // Shows the current score in the first value label.
                        gameObj.GetComponent<EquipDetailItem>().setValue1Label(true, m_equipBagData.iScore.ToString());
                        break;
                    case 2:
                        gameObj.GetComponent<EquipDetailItem>().setImg(true, "B_ShuXing1");
                        gameObj.GetComponent<EquipDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_203"));
                        // Shows how far the score has moved from iFirstScore. For example, iScore
                        // 150 and iFirstScore 120 give "30"; a current score below the first score
                        // gives a negative number.
                        gameObj.GetComponent<EquipDetailItem>().setValue1Label(true, (m_equipBagData.iScore - m_equipBagData.iFirstScore).ToString()); 
                        break;
                    case 3:
                        string mainAttrText = string.Empty; 
                        string mainAttrValue = string.Empty;
                        // A positive second main attribute id switches the row to a range display
                        // under a fixed caption. For example, values 10 and 15 give "[10-15]". The
                        // else branch shows a single value with a caption looked up by attribute
                        // id.
                        if (m_equipBagData.iMainAttrId2 > 0)
                        {
                            mainAttrText = LanguageRead.TextById("Basic_209");
                            mainAttrValue = "[" + m_equipBagData.iMainAttrId1Val + "-" + m_equipBagData.iMainAttrId2Val + "]";
                        }
                        else
                        {
                            Dictionary<int, AttrData> attrDictionary = Singleton<GameData>.Instance.attrDictionary;
                            // iMainAttrId1 must be a key of attrDictionary. Its strAttrName is a
                            // text id that LanguageRead resolves, not the display text itself.
                            mainAttrText = LanguageRead.TextById(attrDictionary[m_equipBagData.iMainAttrId1].strAttrName);
                            mainAttrValue = m_equipBagData.iMainAttrId1Val.ToString();
                        }
                        gameObj.GetComponent<EquipDetailItem>().setImg(true, "B_ShuXing1");
                        gameObj.GetComponent<EquipDetailItem>().setText1Label(true, mainAttrText);
                        // The main attribute value goes into the second value label, unlike the
                        // score rows, which use the first.
                        gameObj.GetComponent<EquipDetailItem>().setValue2Label(true, mainAttrValue);
                        break;
                    case 4:
                        // Slot 4 keeps every part hidden and stays in the grid as an empty spacer
                        // row.
                        break;
                    case 5:
                        // Items of quality 1 get no title for the base-stat section, and slot 10
                        // drops its spacer under the same test. Stat rows 6 to 9 still depend only
                        // on their own values.
                        if (m_equipBagData.iQuality == 1)
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        }
                        gameObj.GetComponent<EquipDetailItem>().setTitleLabel(true, LanguageRead.TextById("Basic_205"));
                        break;
                    case 6:
                        // A zero stat drops its row. For example, an item with STR 0 and AGI 12
                        // shows only the AGI row among these two.
                        int m_iSTRValue = m_equipBagData.iSTRValue;
                        if (m_iSTRValue == 0) 
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        } 
                        gameObj.GetComponent<EquipDetailItem>().setImg(true, "B_ShuXing2");
                        // The colour entry for the item's quality is prepended to both the caption
                        // and the value. The index is iQuality minus one, so quality 3 reads
                        // itemQualityFontColor[2]. iQuality must therefore be at least 1 and
                        // within the array.
                        gameObj.GetComponent<EquipDetailItem>().setText2Label(true, Singleton<GameData>.Instance.itemQualityFontColor[m_equipBagData.iQuality - 1] + LanguageRead.TextById("Basic_1"));
                        gameObj.GetComponent<EquipDetailItem>().setValue3Label(true, Singleton<GameData>.Instance.itemQualityFontColor[m_equipBagData.iQuality - 1] + m_iSTRValue);
                        break;
                    case 7:
                        // Same pattern as slot 6, applied to the AGI value with its own caption
                        // id.
                        int m_iAGIValue = m_equipBagData.iAGIValue;
                        if (m_iAGIValue == 0)
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        }
                        gameObj.GetComponent<EquipDetailItem>().setImg(true, "B_ShuXing2");
                        gameObj.GetComponent<EquipDetailItem>().setText2Label(true, Singleton<GameData>.Instance.itemQualityFontColor[m_equipBagData.iQuality - 1] + LanguageRead.TextById("Basic_2")); 
                        gameObj.GetComponent<EquipDetailItem>().setValue3Label(true, Singleton<GameData>.Instance.itemQualityFontColor[m_equipBagData.iQuality - 1] + m_iAGIValue);
                        break;
                    case 8:
                        // Same pattern as slot 6, applied to the INT value.
                        int m_iINTValue = m_equipBagData.iINTValue;
                        if (m_iINTValue == 0)
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        }
                        gameObj.GetComponent<EquipDetailItem>().setImg(true, "B_ShuXing2");
                        gameObj.GetComponent<EquipDetailItem>().setText2Label(true, Singleton<GameData>.Instance.itemQualityFontColor[m_equipBagData.iQuality - 1] + LanguageRead.TextById("Basic_3"));
                        gameObj.GetComponent<EquipDetailItem>().setValue3Label(true, Singleton<GameData>.Instance.itemQualityFontColor[m_equipBagData.iQuality - 1] + m_iINTValue);
                        break;
                    case 9:
                        // Same pattern as slot 6, applied to the STA value. This is the last
                        // base-stat row.
                        int m_iSTAValue = m_equipBagData.iSTAValue;
                        if (m_iSTAValue == 0)
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        }
                        gameObj.GetComponent<EquipDetailItem>().setImg(true, "B_ShuXing2");
                        gameObj.GetComponent<EquipDetailItem>().setText2Label(true, Singleton<GameData>.Instance.itemQualityFontColor[m_equipBagData.iQuality - 1] + LanguageRead.TextById("Basic_4"));
                        gameObj.GetComponent<EquipDetailItem>().setValue3Label(true, Singleton<GameData>.Instance.itemQualityFontColor[m_equipBagData.iQuality - 1] + m_iSTAValue);
                        break;
                    case 10:
                        if (m_equipBagData.iQuality == 1)
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        }
                        // Slot 10 is an empty spacer that closes the stat section, kept only for
                        // quality above 1.
                        break;
                    case 11:
                        // The gem section is gated by the count of gemIconNames, while the config
                        // ids are read from gems. Socket k is read from gems[k] only when
                        // gemIconNames.Count exceeds k, so gems must hold at least that many
                        // entries.
                        if (m_equipBagData.gemIconNames.Count == 0)
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        }
                        // Header row for the gem section. It appears whenever at least one gem
                        // icon name exists.
                        gameObj.GetComponent<EquipDetailItem>().setTitleLabel(true, LanguageRead.TextById("Basic_206"));
                        break;
                    // Slots 12 to 19 come in pairs, one pair per socket. The even slot shows the
                    // gem's icon and name, and the following odd slot shows its attribute and
                    // bonus. For example, two gems produce slots 12 to 15 and drop 16 to 19.
                    case 12:
                        if (m_equipBagData.gemIconNames.Count < 1)
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        }
                        // Fetches the item config for the first socketed gem id. Its mainAttrID1
                        // selects the icon and its lanNameID supplies the name.
                        OBRANOR.Config.R2CfgItem itemCfg0 = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get(m_equipBagData.gems[0]);
                        string icon0 = string.Empty;
                        // The gem's first main attribute picks the icon: 1 gives B_Gem1, 2 gives
                        // B_Gem3, 3 gives B_Gem2 and 4 gives B_Gem4. Any other id falls back to
                        // B_Gem1.
                        switch (itemCfg0.mainAttrID1)
                        {
                            case 1:
                                icon0 = "B_Gem1";
                                break;
                            case 2:
                                icon0 = "B_Gem3";
                                break;
                            case 3:
                                icon0 = "B_Gem2";
                                break;
                            case 4:
                                icon0 = "B_Gem4";
                                break;
                            default:
                                icon0 = "B_Gem1";
                                break;
                        }
                        // lanNameID is a text id, resolved to display text through LanguageRead.
                        string gemName0 = LanguageRead.TextById(itemCfg0.lanNameID);
                        gameObj.GetComponent<EquipDetailItem>().setImg(true, icon0);
                        gameObj.GetComponent<EquipDetailItem>().setText1Label(true, gemName0);
                        break;
                    case 13:
                        if (m_equipBagData.gemIconNames.Count < 1)
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        }
                        OBRANOR.Config.R2CfgItem itemCfg1 = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get(m_equipBagData.gems[0]);
                        Dictionary<int, AttrData> attrDictionary0 = Singleton<GameData>.Instance.attrDictionary;
                        // The caption goes through attrDictionary, so the mainAttrID1 of every
                        // socketed gem must be a key there.
                        string attr0 = LanguageRead.TextById(attrDictionary0[itemCfg1.mainAttrID1].strAttrName);
                        gameObj.GetComponent<EquipDetailItem>().setText3Label(true, attr0);
                        // The bonus is shown with a plus sign. For example, a mainAttrVal1 of 25
                        // reads "+25".
                        gameObj.GetComponent<EquipDetailItem>().setValue4Label(true, "+" + itemCfg1.mainAttrVal1);
                        break;
                    case 14:
                        if (m_equipBagData.gemIconNames.Count < 2)
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        }
                        // Second socket: the icon and name row for gems[1], shown only when at
                        // least two gem icon names exist.
                        OBRANOR.Config.R2CfgItem itemCfg2 = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get(m_equipBagData.gems[1]);
                        string icon = string.Empty;
                        switch (itemCfg2.mainAttrID1)
                        {
                            case 1:
                                icon = "B_Gem1";
                                break;
                            case 2:
                                icon = "B_Gem3";
                                break;
                            case 3:
                                icon = "B_Gem2";
                                break;
                            case 4:
                                icon = "B_Gem4";
                                break;
                            default:
                                icon = "B_Gem1";
                                break;
                        }
                        string gemName = LanguageRead.TextById(itemCfg2.lanNameID);
                        gameObj.GetComponent<EquipDetailItem>().setImg(true, icon);
                        gameObj.GetComponent<EquipDetailItem>().setText1Label(true, gemName);
                        break;
                    case 15:
                        if (m_equipBagData.gemIconNames.Count < 2)
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        }
                        // Attribute row for the second socket, built the same way as slot 13.
                        OBRANOR.Config.R2CfgItem itemCfg3 = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get(m_equipBagData.gems[1]);
                        Dictionary<int, AttrData> attrDictionary1 = Singleton<GameData>.Instance.attrDictionary;
                        string attr1 = LanguageRead.TextById(attrDictionary1[itemCfg3.mainAttrID1].strAttrName);
                        gameObj.GetComponent<EquipDetailItem>().setText3Label(true, attr1);
                        gameObj.GetComponent<EquipDetailItem>().setValue4Label(true, "+" + itemCfg3.mainAttrVal1);
                        break;
                    case 16:
                        if (m_equipBagData.gemIconNames.Count < 3)
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        }
                        // Third socket: the icon and name row for gems[2], requiring three gem
                        // icon names.
                        OBRANOR.Config.R2CfgItem itemCfg4 = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get(m_equipBagData.gems[2]);
                        string icon1 = string.Empty;
                        switch (itemCfg4.mainAttrID1)
                        {
                            case 1:
                                icon1 = "B_Gem1";
                                break;
                            case 2:
                                icon1 = "B_Gem3";
                                break;
                            case 3:
                                icon1 = "B_Gem2";
                                break;
                            case 4:
                                icon1 = "B_Gem4";
                                break;
                            default:
                                icon1 = "B_Gem1";
                                break;
                        }
                        string gemName1 = LanguageRead.TextById(itemCfg4.lanNameID);
                        gameObj.GetComponent<EquipDetailItem>().setImg(true, icon1);
                        gameObj.GetComponent<EquipDetailItem>().setText1Label(true, gemName1);
                        break;
                    case 17:
                        if (m_equipBagData.gemIconNames.Count < 3)
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        }
                        // Attribute row for the third socket.
                        OBRANOR.Config.R2CfgItem itemCfg5 = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get(m_equipBagData.gems[2]);
                        Dictionary<int, AttrData> attrDictionary2 = Singleton<GameData>.Instance.attrDictionary;
                        string attr2 = LanguageRead.TextById(attrDictionary2[itemCfg5.mainAttrID1].strAttrName);
                        gameObj.GetComponent<EquipDetailItem>().setText3Label(true, attr2);
                        gameObj.GetComponent<EquipDetailItem>().setValue4Label(true, "+" + itemCfg5.mainAttrVal1);
                        break;
                    case 18:
                        if (m_equipBagData.gemIconNames.Count < 4)
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        }
                        // Fourth socket: the icon and name row for gems[3], requiring four gem
                        // icon names. No socket beyond the fourth is shown.
                        OBRANOR.Config.R2CfgItem itemCfg6 = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get(m_equipBagData.gems[3]);
                        string icon2 = string.Empty;
                        switch (itemCfg6.mainAttrID1)
                        {
                            case 1:
                                icon2 = "B_Gem1";
                                break;
                            case 2:
                                icon2 = "B_Gem3";
                                break;
                            case 3:
                                icon2 = "B_Gem2";
                                break;
                            case 4:
                                icon2 = "B_Gem4";
                                break;
                            default:
                                icon2 = "B_Gem1";
                                break;
                        }
                        string gemName2 = LanguageRead.TextById(itemCfg6.lanNameID);
                        gameObj.GetComponent<EquipDetailItem>().setImg(true, icon2);
                        gameObj.GetComponent<EquipDetailItem>().setText1Label(true, gemName2);
                        break;
                    case 19:
                        if (m_equipBagData.gemIconNames.Count < 4)
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        }
                        // Attribute row for the fourth socket.
                        OBRANOR.Config.R2CfgItem itemCfg7 = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get(m_equipBagData.gems[3]);
                        Dictionary<int, AttrData> attrDictionary3 = Singleton<GameData>.Instance.attrDictionary;
                        string attr3 = LanguageRead.TextById(attrDictionary3[itemCfg7.mainAttrID1].strAttrName);
                        gameObj.GetComponent<EquipDetailItem>().setText3Label(true, attr3);
                        gameObj.GetComponent<EquipDetailItem>().setValue4Label(true, "+" + itemCfg7.mainAttrVal1);
                        break;
                    case 20:
                        // Slot 20 is an empty spacer after the gem rows. It is present whenever
                        // any gem row is shown.
                        if (m_equipBagData.gemIconNames.Count == 0)
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        }
                        break;
                    case 21:
                        // iBodyPartType is narrowed to a byte. That byte is the key for the soul
                        // data and, multiplied by 100, the base of the soul config ids.
                        byte bodyID = (byte)m_equipBagData.iBodyPartType;
                        // The soul rows appear only when four conditions hold: GameData.iRoleID
                        // equals the player's iAccId, SoulSign reports a soul with a non-zero
                        // level for this body part, the item's iRoleId is non-zero, and the view
                        // is not sign 3. Every slot from 21 to 25 repeats this test.
                        if (Singleton<GameData>.Instance.iRoleID != Singleton<GameData>.Instance.playerData.iAccId || !SoulSign(bodyID) || m_equipBagData.iRoleId == 0 || Singleton<GameData>.Instance.equipSign == 3)
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        }
                        EquipSoulData equipSoulData1 = null;
                        // SoulSign returns false for any sign other than 1 or 2. So when the gate
                        // passes, this lookup reads the same entry SoulSign just found.
                        if (Singleton<GameData>.Instance.equipSign == 1) //自己
                        {
                            equipSoulData1 = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData[bodyID];
                        }
                        else if (Singleton<GameData>.Instance.equipSign == 2) //好友
                        {
                            equipSoulData1 = Singleton<GameData>.Instance.friendData.FindEquipSoulData(bodyID);
                        }
                        // Header row for the soul section.
                        gameObj.GetComponent<EquipDetailItem>().setTitleLabel(true, LanguageRead.TextById("Basic_207"));
                        // Shows the soul level with an "X" prefix, so level 4 reads "X4". The tips
                        // button receives the body part id.
                        gameObj.GetComponent<EquipDetailItem>().setValue5Label(true, "X" + equipSoulData1.lv);
                        gameObj.GetComponent<EquipDetailItem>().setTipsBtn(true, bodyID);
                        break;
                    case 22:
                        byte bodyID1 = (byte)m_equipBagData.iBodyPartType;
                        if (Singleton<GameData>.Instance.iRoleID != Singleton<GameData>.Instance.playerData.iAccId || !SoulSign(bodyID1) || m_equipBagData.iRoleId == 0 || Singleton<GameData>.Instance.equipSign == 3)
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        }
                        EquipSoulData equipSoulData2 = null;
                        if (Singleton<GameData>.Instance.equipSign == 1) //自己
                        {
                            equipSoulData2 = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData[bodyID1];
                        }
                        else if (Singleton<GameData>.Instance.equipSign == 2) //好友
                        {
                            equipSoulData2 = Singleton<GameData>.Instance.friendData.FindEquipSoulData(bodyID1);
                        }
                        // Soul config ids combine body part and level as bodyPart * 100 + level.
                        // For example, body part 3 at level 7 reads config 307. Levels must stay
                        // below 100 for ids of different body parts not to collide.
                        int id0 = bodyID1 * 100 + equipSoulData2.lv;
                        OBRANOR.Config.R2CfgSoul cfgSoul0 = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSoul>.dataMap.Get(id0);
                        string attrName0 = LanguageRead.TextById(AttrData.GetAttName((AttrEnum)cfgSoul0.mainAttrID1));
                        string attrVal0 = string.Empty;
                        // The three penetration attributes show the fixed value as a plain number,
                        // such as "+12". Every other attribute holds a fraction shown as a
                        // percentage, so 0.5 becomes "+50%".
                        switch ((AttrEnum)(cfgSoul0.mainAttrID1))
                        { 
                            case AttrEnum.ATTR_ARM_PEN:
                            case AttrEnum.ATTR_PR_PEN:
                            case AttrEnum.ATTR_MR_PEN:
                                attrVal0 = "+" + cfgSoul0.mainAttrFixedVal1;
                                break;
                            default:
                                attrVal0 = "+" + cfgSoul0.mainAttrFixedVal1 * 100f + "%";
                                break;
                        }
                        // Rows for the soul's current level use the B_HunQi icon. Slots 24 and 25
                        // use B_HunQi_2.
                        gameObj.GetComponent<EquipDetailItem>().setImg(true, "B_HunQi");
                        gameObj.GetComponent<EquipDetailItem>().setText1Label(true, attrName0);
                        gameObj.GetComponent<EquipDetailItem>().setValue2Label(true, attrVal0); 
                        break;
                    case 23:
                        byte bodyID2 = (byte)m_equipBagData.iBodyPartType;
                        if (Singleton<GameData>.Instance.iRoleID != Singleton<GameData>.Instance.playerData.iAccId || !SoulSign(bodyID2) || m_equipBagData.iRoleId == 0 || Singleton<GameData>.Instance.equipSign == 3)
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        }
                        EquipSoulData equipSoulData3 = null;
                        if (Singleton<GameData>.Instance.equipSign == 1) //自己
                        {
                            equipSoulData3 = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData[bodyID2];
                        }
                        else if (Singleton<GameData>.Instance.equipSign == 2) //好友
                        {
                            equipSoulData3 = Singleton<GameData>.Instance.friendData.FindEquipSoulData(bodyID2);
                        }
                        // The second soul attribute is shown only when isDoubleAttr is non-zero.
                        // It reads mainAttrID2 and mainAttrFixedVal2 from the config row for the
                        // same level as slot 22.
                        if (equipSoulData3.isDoubleAttr == 0)
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        }
                        int id1 = bodyID2 * 100 + equipSoulData3.lv;
                        OBRANOR.Config.R2CfgSoul cfgSoul1 = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSoul>.dataMap.Get(id1);
                        // The caption comes from AttrData.GetAttName rather than from
                        // attrDictionary, as it does for the soul attributes in the other slots
                        // too.
                        string attrName1 = LanguageRead.TextById(AttrData.GetAttName((AttrEnum)cfgSoul1.mainAttrID2));
                        string attrVal1 = string.Empty;
                        switch ((AttrEnum)(cfgSoul1.mainAttrID2))
                        { 
                            case AttrEnum.ATTR_ARM_PEN:
                            case AttrEnum.ATTR_PR_PEN:
                            case AttrEnum.ATTR_MR_PEN:
                                attrVal1 = "+" + cfgSoul1.mainAttrFixedVal2;
                                break;
                            default:
                                attrVal1 = "+" + cfgSoul1.mainAttrFixedVal2 * 100f + "%";
                                break;
                        }
                        gameObj.GetComponent<EquipDetailItem>().setImg(true, "B_HunQi");
                        gameObj.GetComponent<EquipDetailItem>().setText1Label(true, attrName1);
                        gameObj.GetComponent<EquipDetailItem>().setValue2Label(true, attrVal1); 
                        break;
                    case 24:
                        byte bodyID3 = (byte)m_equipBagData.iBodyPartType;
                        if (Singleton<GameData>.Instance.iRoleID != Singleton<GameData>.Instance.playerData.iAccId || !SoulSign(bodyID3) || m_equipBagData.iRoleId == 0 || Singleton<GameData>.Instance.equipSign == 3)
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        }
                        EquipSoulData equipSoulData4 = null;
                        if (Singleton<GameData>.Instance.equipSign == 1) //自己
                        {
                            equipSoulData4 = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData[bodyID3];
                        }
                        else if (Singleton<GameData>.Instance.equipSign == 2) //好友
                        {
                            equipSoulData4 = Singleton<GameData>.Instance.friendData.FindEquipSoulData(bodyID3);
                        }
                        // Slots 24 and 25 use reallyLv instead of lv and are dropped when it is
                        // zero. They show only the part of the config value above the fixed value.
                        if (equipSoulData4.reallyLv == 0)
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        }
                        // Same id scheme as slot 22, but with reallyLv. For example, body part 3
                        // with reallyLv 9 reads config 309.
                        int id2 = bodyID3 * 100 + equipSoulData4.reallyLv;
                        OBRANOR.Config.R2CfgSoul cfgSoul2 = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSoul>.dataMap.Get(id2);
                        string attrName2 = LanguageRead.TextById(AttrData.GetAttName((AttrEnum)cfgSoul2.mainAttrID1));
                        string attrVal2 = string.Empty;
                        switch ((AttrEnum)(cfgSoul2.mainAttrID1))
                        { 
                            case AttrEnum.ATTR_ARM_PEN:
                            case AttrEnum.ATTR_PR_PEN:
                            case AttrEnum.ATTR_MR_PEN:
                                // For a penetration attribute, a mainAttrVal1 of 20 and a
                                // mainAttrFixedVal1 of 12 give "+8".
                                attrVal2 = "+" + (cfgSoul2.mainAttrVal1-cfgSoul2.mainAttrFixedVal1);
                                break;
                            default:
                                // For the percentage attributes, 0.75 minus 0.25 gives 0.5, shown
                                // as "+50%".
                                attrVal2 = "+" + ( cfgSoul2.mainAttrVal1-cfgSoul2.mainAttrFixedVal1 )* 100f + "%";
                                break;
                        }
                        gameObj.GetComponent<EquipDetailItem>().setImg(true, "B_HunQi_2");
                        gameObj.GetComponent<EquipDetailItem>().setText1Label(true, attrName2);
                        gameObj.GetComponent<EquipDetailItem>().setValue2Label(true, attrVal2);
                        break;
                    case 25:
                        byte bodyID4 = (byte)m_equipBagData.iBodyPartType;
                        if (Singleton<GameData>.Instance.iRoleID != Singleton<GameData>.Instance.playerData.iAccId || !SoulSign(bodyID4) || m_equipBagData.iRoleId == 0 || Singleton<GameData>.Instance.equipSign == 3)
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        }
                        EquipSoulData equipSoulData5 = null;
                        if (Singleton<GameData>.Instance.equipSign == 1) //自己
                        {
                            equipSoulData5 = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData[bodyID4];
                        }
                        else if (Singleton<GameData>.Instance.equipSign == 2) //好友
                        {
                            equipSoulData5 = Singleton<GameData>.Instance.friendData.FindEquipSoulData(bodyID4);
                        }
                        // Slot 25 needs both a double-attribute soul and a non-zero reallyLv. It
                        // is the second-attribute counterpart of slot 24.
                        if (equipSoulData5.isDoubleAttr == 0)
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        }
                        if (equipSoulData5.reallyLv == 0)
                        {
                            GameObject.Destroy(gameObj);
                            continue;
                        }
                        int id3 = bodyID4 * 100 + equipSoulData5.reallyLv;
                        OBRANOR.Config.R2CfgSoul cfgSoul3 = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSoul>.dataMap.Get(id3);
                        string attrName3 = LanguageRead.TextById(AttrData.GetAttName((AttrEnum)cfgSoul3.mainAttrID2));
                        string attrVal3 = string.Empty;
                        switch ((AttrEnum)(cfgSoul3.mainAttrID2))
                        {
                            case AttrEnum.ATTR_ARM_PEN:
                            case AttrEnum.ATTR_PR_PEN:
                            case AttrEnum.ATTR_MR_PEN:
                                // Uses the second attribute's pair, mainAttrVal2 minus
                                // mainAttrFixedVal2, with the same split between plain numbers and
                                // percentages.
                                attrVal3 = "+" + (cfgSoul3.mainAttrVal2 - cfgSoul3.mainAttrFixedVal2);
                                break;
                            default:
                                attrVal3 =  "+" + (cfgSoul3.mainAttrVal2 - cfgSoul3.mainAttrFixedVal2) * 100f + "%";
                                break;
                        }
                        gameObj.GetComponent<EquipDetailItem>().setImg(true, "B_HunQi_2");
                        gameObj.GetComponent<EquipDetailItem>().setText1Label(true, attrName3);
                        gameObj.GetComponent<EquipDetailItem>().setValue2Label(true, attrVal3); 
                        break;
                    default:
                        break;
                }
                // Only rows that survived their case reach this point. Assigning transform.parent
                // keeps the world scale, so the local scale is reset to 1 to make the row follow
                // the grid's own scale.
                gameObj.transform.parent = gridObject.transform;
                gameObj.transform.localScale = new Vector3(1f, 1f, 1f);
                
            }
            //重新排列
            this.GetComponentInChildren<UIGrid>().Reposition();
        }, null);
    }

    /// <summary>
    /// Reports whether the body part has a soul in the current view. It returns true only when soul
    /// data is found and its lv is non-zero. For sign 1, the player's soul dictionary is indexed
    /// only after IsEquipSoulByBodyId confirms the entry exists. For sign 2, a null from
    /// FindEquipSoulData counts as no soul. Any other sign returns false.
    /// </summary>
    private bool SoulSign(byte bodyType)
    {

        EquipSoulData equipSoulData1 = null;
        if (Singleton<GameData>.Instance.equipSign == 1) //自己
        {
            if (Singleton<GameData>.Instance.equipSoulListData.IsEquipSoulByBodyId(bodyType) == true)
            {
                equipSoulData1 = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData[bodyType];
            }
        }
        else if (Singleton<GameData>.Instance.equipSign == 2) //好友
        {
            equipSoulData1 = Singleton<GameData>.Instance.friendData.FindEquipSoulData(bodyType);
        }
        bool isSoul = false;
        if (equipSoulData1 == null)
        {
            isSoul = false;
        }
        else if (equipSoulData1.lv == 0)
        { 
            isSoul = false;
        }
        else
        {
            isSoul = true; 
        }
        return isSoul;
    }
}
