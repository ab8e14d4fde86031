/*
 * Fills one row of a mercenary list from the MercenaryInfo passed to Show. Show must run before
 * either button is clicked, because both click handlers read the stored m_merc. Awake wires the
 * two buttons: one forwards the stored mercenary to whatever Callback the owner assigned, and the
 * other sends a slot request and shows a tip.
 */
using LT.Model;
using System;
using UnityEngine;

public class MercenaryItem:MonoBehaviour
{
    public UISprite Icon;
    public UILabel Name;
    public UILabel Force;
    public UILabel HP;
    public UILabel MP;
    public UILabel Lv;
    public UIButton MoreBtn;
    public UIButton activeBtn;
    public SpriteSwitch career;
    public SpriteSwitch State;
    public Stars stars;
    public GameObject SoltObj;
    public GameObject NotSlotObj;
    private MercenaryInfo m_merc;
    public Action<MercenaryInfo> Callback;
    void Awake()
    {
        EventDelegate.Add(MoreBtn.onClick, OnMoreBtnClick);
        EventDelegate.Add(activeBtn.onClick, OnActiveBtnClick);
    }

    private void OnActiveBtnClick()
    {
        Singleton<MercLogic>.Instance.RequestSlot(m_merc.mercBase.mercenaryID,MercOpListenerType.FIGHTING);
        TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1033"),R2Color.WHITE);
    }

    private void OnMoreBtnClick()
    {
        Callback(m_merc);
    }

    public void Show(MercenaryInfo merc)
    {
        m_merc = merc;
        OBRANOR.Config.R2CfgMercenary mercBase = merc.mercBase;
        Icon.spriteName = mercBase.icon;
        Name.text = LanguageRead.TextById(mercBase.lanNameID);
        Lv.text = "LV."+Singleton<GameData>.Instance.playerData.iLv;
        career.ChangeSprite(mercBase.career);
        stars.Show(merc.curstar);
        // Slot stats are read from mercenarySlotInfo only in this branch; rows for mercenaries
        // outside a slot show the other panel instead.
        if(merc.inslot)
        {
            SoltObj.SetActive(true);
            NotSlotObj.SetActive(false);
            // Sprite index 1 marks a slotted mercenary that is fighting, and 2 marks one that is
            // not.
            State.ChangeSprite(merc.mercenarySlotInfo.Isfighting?1:2);
            HP.text = "HP"+GetAttValue(AttrEnum.ATTR_MAXHP);
            MP.text = "MP" + GetAttValue(AttrEnum.ATTR_MAXMP);
            Force.text = merc.mercenarySlotInfo.btScore.ToString();
        }
        else
        {
            SoltObj.SetActive(false);
            NotSlotObj.SetActive(true);
        }
    }

    /// <summary>
    /// Scans the list for the first attribute whose byte id matches and returns 0 when none does,
    /// so a list without ATTR_MAXMP shows "MP0".
    /// </summary>
    private int GetAttValue(AttrEnum attrenum)
    {
        int value = 0;
        for (int i = 0; i < m_merc.mercenarySlotInfo.attrs.Count; i++)
        {
            if (m_merc.mercenarySlotInfo.attrs[i].attrId == (byte) attrenum)
            {
                value = m_merc.mercenarySlotInfo.attrs[i].attrVal;
                break;
            }
        }
        return value;
    }
}
