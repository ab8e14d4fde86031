/*
 * Settings panel that, on enable, shows the hourly experience and gold rates for the current map
 * and the experience still needed to level up, and sets the four quality toggles and the mute
 * toggle from settingData. The toggle handlers registered in Awake compare each value with the
 * stored setting and act only on a difference, so SetValue loading the stored values shows no tip.
 * A sell toggle change sends all four values through SettingLogic, while a mute change is written
 * to settingData directly.
 */
using UnityEngine;
using OBRANOR.Config;

public class SettingPanel : MonoBehaviour
{
    public UILabel Exp;

    public UILabel Glod;

    public UILabel Exp_lvup;

    public UIToggle white;

    public UIToggle green;

    public UIToggle blue;

    public UIToggle purple;

	public UIToggle mute;
	
    void Awake()
    {
        EventDelegate.Add(white.onChange, OnSellChange);
        EventDelegate.Add(green.onChange, OnSellChange);
        EventDelegate.Add(blue.onChange, OnSellChange);
        EventDelegate.Add(purple.onChange, OnSellChange);
        EventDelegate.Add(mute.onChange, OnMuteChange);
    }

    void OnMuteChange()
    {
        if(!(mute.value==Singleton<GameData>.Instance.settingData.Mute))
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1032"), R2Color.R2_White);
            Singleton<GameData>.Instance.settingData.Mute = mute.value;
        }
    }
    void OnSellChange()
    {
        SettingData data = Singleton<GameData>.Instance.settingData;
        // If any of the four toggles differs from the stored setting, all four current values are
        // sent together.
        if (white.value != data.white || green.value != data.green || blue.value != data.blue || purple.value != data.purple)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1032"), R2Color.R2_White);
            Singleton<SettingLogic>.Instance.ReqSetSell(this.white.value, this.green.value, this.blue.value, this.purple.value);
        }
    }
    void OnEnable()
    {
        SetValue();
    }

    private void SetValue()
    {
        // The map's amount per run is scaled by 3600 over avgTime with integer division; for
        // example, expr 50 with avgTime 120 shows 1500.
        Exp.text = LanguageRead.TextById("chat1019", Singleton<GameData>.Instance.mapdata.CurMap.expr * 3600 / Singleton<GameData>.Instance.mapdata.CurMap.avgTime);
        Glod.text = LanguageRead.TextById("chat1019", Singleton<GameData>.Instance.mapdata.CurMap.gold * 3600 / Singleton<GameData>.Instance.mapdata.CurMap.avgTime);
        R2CfgRoleExp roleExpData = R2ConfigBase<int, R2CfgRoleExp>.dataMap.Get(Singleton<GameData>.Instance.playerData.iLv);
        // The experience still needed is this level's lvexp minus the player's current experience.
        Exp_lvup.text = (roleExpData.lvexp - Singleton<GameData>.Instance.playerData.iExpr).ToString();
        white.value = Singleton<GameData>.Instance.settingData.white;
        green.value = Singleton<GameData>.Instance.settingData.green;
        blue.value = Singleton<GameData>.Instance.settingData.blue;
        purple.value = Singleton<GameData>.Instance.settingData.purple;
		mute.value = Singleton<GameData>.Instance.settingData.Mute;
    }

}
