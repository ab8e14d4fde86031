/*
 * Shows the reward window after a won elite stage, filled from mapdata.EliteWin. It also offers
 * the same retry choices as the failure window. Unlike that window, it closes itself through
 * UIManager.removeWindow instead of destroying its own object.
 */
using UnityEngine;
using OBRANOR.Config;

public class EliteSuccess : WindowBase
{

    public UISprite Icon;
    public UILabel CoinLable;
    public UILabel ExpLable;
    public UISprite EqIcon;
    public UISprite ItemIcon;
    public SpriteSwitch EqColor;
    public UILabel equipLv;
    public UILabel ItemCount;
    public UIButton CloseBtn;
    public UIButton Rechallenge;

    void Awake()
    {
        EventDelegate.Add(CloseBtn.onClick, OnCloseClick);
        EventDelegate.Add(Rechallenge.onClick, OnRechallenge);
    }

    /// <summary>
    /// The retry order is: a remaining attempt replays the won map. If none remain, item 10021 is
    /// offered (RequestAddTimes(1)). If that item is missing, a diamond cost at mapdata.price is
    /// offered (RequestAddTimes(2)).
    /// </summary>
    void OnRechallenge()
    {
        Close();
        //检查是否拥有扫荡券
        if (Singleton<GameData>.Instance.mapdata.EliteTimes > 0)
        {
            BattleLogic.Instance.ReqChallenge(Singleton<GameData>.Instance.mapdata.EliteWin.mapid);
        }
        else if(Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(10021) > 0)
        {
            string pic = R2ConfigBase<int, R2CfgItem>.dataMap.Get(10021).icon;
            Singleton<MsgBoxMgr>.Instance.ShowIconBox(LanguageRead.TextById("Elitecopy1004"), LanguageRead.TextById("Elitecopy1005"), delegate(bool ok) 
            {
	            if(ok) BattleLogic.Instance.RequestAddTimes(1);
	        }, pic, "x" + 1);
        }
        else
        {
            Singleton<MsgBoxMgr>.Instance.ShowIconBox(LanguageRead.TextById("Elitecopy1004"), LanguageRead.TextById("Elitecopy1005"), delegate(bool ok)
            {
                if (ok) BattleLogic.Instance.RequestAddTimes(2);
            }, "Diamond_s", "x" + Singleton<GameData>.Instance.mapdata.price);
        }
    }

    void OnCloseClick()
    {
        Close();
    }

    void Close()
    {
        Singleton<UIManager>.Instance.removeWindow(this);
    }

    public void Show()
    {
        if (Singleton<GameData>.Instance.mapdata.EliteWin != null)
        {
            Icon.spriteName = R2ConfigBase<int, R2CfgMap>.dataMap.Get(Singleton<GameData>.Instance.mapdata.EliteWin.mapid).BossIcon;
            CoinLable.text = Singleton<GameData>.Instance.mapdata.EliteWin.gold.ToString();
            ExpLable.text = Singleton<GameData>.Instance.mapdata.EliteWin.expr.ToString();
            R2CfgItem equipcfg = R2ConfigBase<int, R2CfgItem>.dataMap.Get(Singleton<GameData>.Instance.mapdata.EliteWin.equip);
            // The equipment slot is updated only when the reward id has an item config. Otherwise
            // the icon, level and colour keep their previous values.
            if (null != equipcfg)
            {
                EqIcon.spriteName = equipcfg.icon;
                equipLv.text = "LV." + equipcfg.lv.ToString();
                EqColor.ChangeSprite(equipcfg.quality);
            }
            // The crystal reward always uses the icon of item 10001, and its count comes from
            // strenCrystal.
            ItemIcon.spriteName = R2ConfigBase<int, R2CfgItem>.dataMap.Get(10001).icon;
            ItemCount.text = Singleton<GameData>.Instance.mapdata.EliteWin.strenCrystal.ToString();
            // Reset so the result is shown only once per battle.
            Singleton<GameData>.Instance.mapdata.willShowEliteResult = false;
        }
    }
}
