/*
 * Shows the details of one consumable bag item and offers actions that depend on its sub-type. The
 * item is picked by the shared GameData.itemGuid, which must already be set when Start runs. Start
 * loads the bag record and calls showUI, which fills the icon, name and description, calls
 * UIUpdate for the count, calls showType to pick one of the Type1 to Type5 button panels, and
 * calls ShowCenter1 for the detail view. Clicks arrive in buttonEventBase by GameObject name and
 * send a PackLogic request, open another window, or switch to the Center2 decompose view.
 */
using System;
using R2;
using OBRANOR.Config;
using R2.DataTable;
using UnityEngine;
using drpg;


public class GoodsDetailWindow : WindowBase
{
    /// <summary>
    /// Cached bag record for the item shown. UIUpdate replaces it with a fresh read of the same
    /// itemGuid each time it runs, and the button handlers send its iItemID.
    /// </summary>
    ConsumeItemBagData m_consumeItemBagData;

    public GoodsDetailWindow()
    { }

    void Awake()
    { }

    // Use this for initialization
    void Start()
    {
        m_consumeItemBagData = Singleton<GameData>.Instance.consumeItemBagListData.m_consumeItemBagListData[Singleton<GameData>.Instance.itemGuid];
        showUI();
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        // Dispatches on the clicked object's name, so renaming a button in the prefab disconnects
        // it. Compose, gift use and item use leave the window open, while the upgrade and
        // decompose-confirm paths close it with removeWindow after acting.
        switch (go.name)
        {
            case "Type2Decompose":
                // Switches to the Center2 view, which describes what decomposing yields; only
                // Type5Confirm sends the request.
                ShowCenter2();
                break;
            case "Type2Upgrade":
                Singleton<UIManager>.Instance.openDialogWindow<GemUpWindow>();
                Singleton<UIManager>.Instance.removeWindow(this);
                break;
            case "Type5Confirm":
                Singleton<PackLogic>.Instance.SendGemDecompose(m_consumeItemBagData.iItemID);
                Singleton<UIManager>.Instance.removeWindow(this);
                break;
            case "Type3Hecheng":
                Singleton<PackLogic>.Instance.SendCompose(m_consumeItemBagData.iItemID);
                break;
            case "Type3Get":
                break;
            case "Type4Use":
                Singleton<PackLogic>.Instance.SendUseGift(m_consumeItemBagData.iItemID);
                break;
            case "Type4Get":
                break;
            case "Type5Use":
                Singleton<PackLogic>.Instance.SendUseItem(m_consumeItemBagData.iItemID);
                break;


        }

    }

    void showUI()
    {
        // Guards the whole render: with no record, none of the labels, panels or the count are
        // touched.
        if(m_consumeItemBagData == null)
        {
            return;
        }
        UISprite icon = this.transform.FindChild("Center1/IconBg/Icon").GetComponent<UISprite>();
        icon.spriteName = m_consumeItemBagData.strIcon;

        UILabel name = this.transform.FindChild("Center1/IconBg/LabelBg/Name").GetComponent<UILabel>();
        name.text = m_consumeItemBagData.strName;

        UILabel instruction = this.transform.FindChild("Center1/Instruction").GetComponent<UILabel>();
        instruction.text = m_consumeItemBagData.strDes;

        // UIUpdate runs before showType. If the item has left the bag, UIUpdate calls Destroy,
        // which Unity defers to the end of the frame, so the rest of this method still runs on the
        // cached record.
        UIUpdate();

        showType();

        ShowCenter1();
    }

    //natural update
    public void UIUpdate()
    {

        // The key list is checked first because the item may have been used up or removed since
        // the window opened. In that case the window destroys itself instead of reading the entry.
        if (!Singleton<GameData>.Instance.consumeItemBagKeyList.Contains(Singleton<GameData>.Instance.itemGuid))
        {
            GameObject.Destroy(this.gameObject);
            return;
        }

        // Re-read so that the count comes from the current bag entry, not from the record cached
        // in Start.
        m_consumeItemBagData = Singleton<GameData>.Instance.consumeItemBagListData.m_consumeItemBagListData[Singleton<GameData>.Instance.itemGuid];
        
        UILabel num = this.transform.FindChild("Center1/IconBg/LabelBg/Num").GetComponent<UILabel>();
        // For example, iNum 3 shows X3.
        num.text = "X" + m_consumeItemBagData.iNum;
       

    }

    void showType()
    {
        // All five panels are hidden first, so at most one is active afterwards. The mercenary and
        // mount sub-types, and any sub-type without a case, leave every panel hidden.
        GameObject Type1 = this.transform.FindChild("Type1").gameObject;
        Type1.SetActive(false);

        GameObject Type2 = this.transform.FindChild("Type2").gameObject;
        Type2.SetActive(false);

        GameObject Type3 = this.transform.FindChild("Type3").gameObject;
        Type3.SetActive(false);

        GameObject Type4 = this.transform.FindChild("Type4").gameObject;
        Type4.SetActive(false);

        GameObject Type5 = this.transform.FindChild("Type5").gameObject;
        Type5.SetActive(false);

        switch ((ItemSubType)m_consumeItemBagData.iItemSubType)
        {
            case ItemSubType.ItemSubType_material:
                Type1.SetActive(true);
                break;
            case ItemSubType.ItemSubType_syntheticMaterial:
                Type3.SetActive(true);
                break;
            case ItemSubType.ItemSubType_gem:
                Type2.SetActive(true);
                R2CfgGem gem = DictionaryExtend.Get<int, R2CfgGem>(R2ConfigBase<int, R2CfgGem>.dataMap, m_consumeItemBagData.iItemID);
                int toID = gem.toID;
                // A gem whose config toID is 0 has no target item, so only its decompose button is
                // hidden and the rest of Type2 stays visible.
                if (toID == 0)
                {
                    GameObject Type2Decompose = this.transform.FindChild("Type2/Type2Decompose").gameObject;
                    Type2Decompose.SetActive(false);
                }

                break;
            case ItemSubType.ItemSubType_useProp:
                Type5.SetActive(true);
                break;
            case ItemSubType.ItemSubType_goMercenary:
                break;
            case ItemSubType.ItemSubType_goMount:
                break;
            case ItemSubType.ItemSubType_oem:
                Type4.SetActive(true);
                break;
            default:
                break;
        }
    }

    void ShowCenter1()
    {   
        GameObject Center1 = this.transform.FindChild("Center1").gameObject;
        Center1.SetActive(true);
        GameObject Center2 = this.transform.FindChild("Center2").gameObject;
        Center2.SetActive(false);
    }

    void ShowCenter2()
    {
        // Swaps to the decompose view and hides Type1 to Type4. Type5 is not touched here, so it
        // keeps whatever state showType gave it.
        GameObject Center1 = this.transform.FindChild("Center1").gameObject;
        Center1.SetActive(false);
        GameObject Center2 = this.transform.FindChild("Center2").gameObject;
        Center2.SetActive(true);
        GameObject Type1 = this.transform.FindChild("Type1").gameObject;
        Type1.SetActive(false);

        GameObject Type2 = this.transform.FindChild("Type2").gameObject;
        Type2.SetActive(false);

        GameObject Type3 = this.transform.FindChild("Type3").gameObject;
        Type3.SetActive(false);

        GameObject Type4 = this.transform.FindChild("Type4").gameObject;
        Type4.SetActive(false);


        UILabel instruction2 = this.transform.FindChild("Center2/Instruction").GetComponent<UILabel>();
        R2CfgGem gem = DictionaryExtend.Get<int, R2CfgGem>(R2ConfigBase<int, R2CfgGem>.dataMap, m_consumeItemBagData.iItemID);
        int toID = gem.toID;
        int toNum = gem.toNum;

        R2CfgItem toItem = DictionaryExtend.Get<int, R2CfgItem>(R2ConfigBase<int, R2CfgItem>.dataMap, toID);

        // The instruction is only filled when toID is positive. It passes the target item's
        // localized name and toNum as the two format arguments of the template. Otherwise the
        // Center2 label keeps its previous text.
        if (toID > 0)
        {
            string strRbb = LanguageRead.TextById("Backpack1016");
            strRbb = string.Format(strRbb, LanguageRead.TextById(toItem.lanNameID), toNum);
            instruction2.text = strRbb;
        }
        
    }


}
