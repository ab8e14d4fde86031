/*
 * Lets the player pick a batch of 1, 10 or 50 attribute refreshes for the equipment whose ID is in
 * GameData.itemGuid, shows the cost against the balance and sends the refresh on Confirm. Awake
 * caches the equipment record, Start sets the batch to 1 and draws the cost, and each Choose
 * method changes the batch and redraws. UIShow records whether the balance covers the cost, and
 * Confirm reads that flag before sending.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeftNumsWindow : WindowBase
{
    int m_equipID;
    EquipBagData m_equipBagData;
    /// <summary>
    /// Must be set before Start runs, because UIShow switches on it to pick the currency; a value
    /// matching neither case leaves the icon and cost text empty.
    /// </summary>
    public DefType m_type { get; set; }//标识所选是什么货币
    private int m_defNum;

    /// <summary>
    /// Entries equal to 1 mark attributes 1 to 4 as chosen for the refresh; any other value leaves
    /// that attribute out.
    /// </summary>
    public int[] m_attrChoose = new int[4];

    bool m_bJinbiSign = true;//金币是否足够
    bool m_bDiamondSign = true;//元宝是否足够
    bool[] m_chooseFirstSign={true,true,true};

    void Awake() {
        m_bJinbiSign=true;
        m_bDiamondSign=true;

        m_equipID = Singleton<GameData>.Instance.itemGuid;
        m_equipBagData=Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[m_equipID];
    }
    // Use this for initialization
    void Start()
    {
        m_defNum = 1;
        UIShow();
    }
    
    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "Confirm"://确定
                // The gold flag is checked before the diamond flag; UIShow only ever updates the
                // flag for the current m_type, and the other stays true from Awake.
                if (!m_bJinbiSign)
                {
                    Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(ConfirmBoxID.DeftNums1, LanguageRead.TextById("dialog1002"), LanguageRead.TextById("dialog1004"), (bool ok) =>
                    {
                        if (ok)
                        {
                            
                        }
                    });
                }
                else if (!m_bDiamondSign)
                {
                    Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(ConfirmBoxID.DeftNums2, LanguageRead.TextById("dialog1001"), LanguageRead.TextById("dialog1003"), (bool ok) =>
                    {
                        if (ok)
                        {

                        }
                    });  
                }
                else
                {
                    // Turns the chosen flags into 1-based attribute numbers in order, e.g.
                    // m_attrChoose {1,0,1,0} gives the list [1, 3].
                    List<short> list = new List<short>();
                    if (m_attrChoose[0] == 1)
                    {
                        list.Add(1);
                    }
                    if (m_attrChoose[1] == 1)
                    {
                        list.Add(2);
                    }
                    if (m_attrChoose[2] == 1)
                    {
                        list.Add(3);
                    }
                    if (m_attrChoose[3] == 1)
                    {
                        list.Add(4);
                    }
                    Singleton<EquipLogic>.Instance.SendRefreshAttr(m_equipID, (byte)m_defNum,(byte)m_type,list);
                    Singleton<UIManager>.Instance.removeWindow(this);
                }
                break;
            default:
                break;
        }
    }

    public void UIShow()
    {
        string goldSprite = string.Empty;
        string goldString = string.Empty;
        switch (m_type)
        {
            case DefType.DefType_gold:
                goldSprite = "Gold_s";
                
                // Gold cost is equipment level × 1000 × batch size, e.g. level 5 with a batch of
                // 10 costs 50000.
                int num = m_equipBagData.iLv * 1000 * m_defNum;
                long idef = Singleton<GameData>.Instance.playerData.iGold;
                if (num > idef)
                {
                    // NGUI colour tags paint the balance red when it is short and green otherwise,
                    // followed by a white "/cost", e.g. "[dd0000]3000[ffffff]/50000".
                    goldString = "[dd0000]" + idef + "[ffffff]/" + (num);
                    m_bJinbiSign = false;
                }
                else
                {
                    goldString = "[00dd1f]" + idef + "[ffffff]/" + (num);
                    m_bJinbiSign = true;
                }
                break;
            case DefType.DefType_diamond:
                goldSprite = "Diamond_s";

                // Diamond cost is 20 per refresh, so a batch of 50 costs 1000.
                int diamondCost = 20 * m_defNum;
                long idef1 = Singleton<GameData>.Instance.playerData.iDiamond;
                if (diamondCost > idef1)
                {
                    goldString = "[dd0000]" + idef1 + "[ffffff]/" + (diamondCost);
                    m_bDiamondSign = false;
                }
                else
                {
                    goldString = "[00dd1f]" + idef1 + "[ffffff]/" + (diamondCost);
                    m_bDiamondSign = true;
                }
                break;
            default:
                break;
        }
        UISprite sGold = transform.FindChild("Type/GoldNumBg/GoldIcon").GetComponent<UISprite>();
        if (sGold != null)
        {
            sGold.spriteName = goldSprite;
        }
        UILabel lGold = transform.FindChild("Type/GoldNumBg/GoldNum").GetComponent<UILabel>();
        if (lGold != null)
        {
            lGold.text = goldString;
        }
    }

    /// <summary>
    /// The first call to each Choose method only clears its flag in m_chooseFirstSign and changes
    /// nothing else; later calls set the batch size and redraw the cost.
    /// </summary>
    public void Choose1()
    {
        if (m_chooseFirstSign[0])
        {
            m_chooseFirstSign[0] = false;
            return;
        }
        m_defNum = 1;
        UIShow();
    }
    public void Choose2()
    {
        if (m_chooseFirstSign[1])
        {
            m_chooseFirstSign[1] = false;
            return;
        }
        m_defNum = 10;
        UIShow();
    }
    public void Choose3()
    {
        if (m_chooseFirstSign[2])
        {
            m_chooseFirstSign[2] = false;
            return;
        }
        m_defNum = 50;
        UIShow();
    }
}
