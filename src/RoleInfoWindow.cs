/*
 * Shows the player's profile dialog: identity, guild, VIP and experience progress, currency
 * totals, and a personal signature with an inline editor. Start fills everything from the shared
 * player data and hides the editor. Confirming an edit sends the input text through PlayerLogic.
 * When the UpdateSign event arrives, the handler copies that same input text into the player data
 * and the signature label. The event is subscribed while the window is enabled and removed on
 * disable and on destroy.
 */
using UnityEngine;
using R2;
using LanveTo;
using Mogo.Util;
using Mogo.Game;
using ProtoBuf;
using Config = OBRANOR.Config;
 
public class RoleInfoWindow : WindowBase
{
    public UISprite icon;
    public UILabel lvNumLabel;
    public UILabel nameLabel;
    public UISprite job;
    public UILabel roleUIDLabel;
    public UILabel guildUIDLabel;
    public UILabel guildNameLabel;

    public UISprite vip;
    public UILabel vipExpValue;
    public UILabel expValue;

    public UILabel goldValue;
    public UILabel diamondValue;
    public UILabel prestigeValue;
    public UILabel honorValue;
    public UILabel meltValue;
    public UILabel guildValue;
    public UILabel skillExpValue;

    public UILabel roleName;

    public GameObject editeContain;
    public UIInput signInput;

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        ShowMainUI();
        CloseEditeContain();
    }

    void OnEnable()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateSign, UpdateSignUIHandel);
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSign, UpdateSignUIHandel);
    }

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSign, UpdateSignUIHandel);
    }

    void UpdateSignUIHandel(params object[] par)
    {
        UpdatePersonName();
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "EditeBtn":
                OpenEditeContain();
                break;

            // Cancel only hides the editor. The input keeps whatever was typed.
            case "CancleBtn":
                editeContain.SetActive(false);
                break;

            // The editor is hidden before sending, but the input keeps its text, which
            // UpdatePersonName reads when the UpdateSign event comes back.
            case "ConfirmBtn":
                editeContain.SetActive(false);
                Singleton<PlayerLogic>.Instance.SendRoleSetSign(signInput.value);
                break;

            default:
                break;
        }
    }

    public void ShowMainUI()
    {
        PlayerData data = GameData.Instance.playerData;
        if (data != null)
        {
            icon.spriteName = data.strIcon;
            lvNumLabel.text = "LV." + data.iLv;
            nameLabel.text = data.strRoleName;
            job.spriteName = PlayerData.careerIconName[data.iCareer];

            roleUIDLabel.text = data.iAccId.ToString();
            guildUIDLabel.text = data.iGuildId.ToString();
            guildNameLabel.text = data.strGuildName;

            // Both tables have 11 entries, so iVipLv must be 0 to 10. The first table picks the
            // badge sprite and the second picks the number sprite on the Num child.
            string[] vipMapArray = { "Vip1", "Vip1", "Vip1", "Vip2", "Vip2", "Vip2", "Vip3", "Vip3", "Vip3", "Vip4", "Vip4" };
            string[] vipMapArrayNum = { "Vip1_03", "Vip1_01", "Vip1_02", "Vip2_03", "Vip2_04", "Vip2_05", "Vip3_06", "Vip3_07", "Vip3_08", "Vip4_09", "Vip4_10" };

            vip.spriteName = vipMapArray[data.iVipLv];
            UISprite vipNum = vip.transform.FindChild("Num").GetComponent<UISprite>();
            vipNum.spriteName = vipMapArrayNum[data.iVipLv];

            // VIP progress is shown against the next level's threshold, capped at 10. VIP 3 reads
            // level 4's expr, and VIP 10 reads level 10's.
            int nextLevel = data.iVipLv + 1;
            if (nextLevel > 10)
            {
                nextLevel = 10;
            }
            Config.R2CfgVIP vipCfg = Config.R2ConfigBase<int, Config.R2CfgVIP>.dataMap.Get(nextLevel);
            vipExpValue.text = ": " + data.iVipExp + "/" + vipCfg.expr;

            // Role experience works the same way with a cap of 60. Level 59 and level 60 both read
            // level 60's lvexp.
            int nextPlayerExpLevel = data.iLv + 1;
            if (nextPlayerExpLevel > 60)
            {
                nextPlayerExpLevel = 60;
            }
            Config.R2CfgRoleExp cfgRole = Config.R2ConfigBase<int, Config.R2CfgRoleExp>.dataMap.Get(nextPlayerExpLevel);
            expValue.text = ": " + data.iExpr + "/" + cfgRole.lvexp;

            goldValue.text = ": " + data.iGold;
            diamondValue.text = ": " + data.iDiamond;
            prestigeValue.text = ": " + data.iPrestige;
            honorValue.text = ": " + data.iHonor;
            meltValue.text = ": " + data.iMelt;
            // The guild value is always shown as 0, whatever the player data holds.
            guildValue.text = ": 0";
            skillExpValue.text = ": " + data.SkillExp;

            roleName.text = data.strSign;
        }
    }

    /// <summary>
    /// 更新玩家名字 自动调用
    /// </summary>
    public void UpdatePersonName()
    {
        // The signature comes from the input field, not from the event arguments, so it depends on
        // the input still holding the confirmed text.
        PlayerData data = GameData.Instance.playerData;
        data.strSign = signInput.value;
        roleName.text = data.strSign;
    }

    /// <summary>
    /// 修改签名框
    /// </summary>
    public void OpenEditeContain()
    {
        editeContain.SetActive(true);
        PlayerData data = GameData.Instance.playerData;
        // An existing signature pre-fills the input so it can be edited in place.
        if (data.strSign != string.Empty)
        {
            signInput.value = data.strSign;
        }
        else
        {
            // With no signature, the localized hint is written to the UILabel on the input object
            // instead of to the input value.
            string temp = LanguageRead.TextById("personal9");
            signInput.transform.GetComponent<UILabel>().text = temp;
        }
    }
    /// <summary>
    /// 关闭签名框
    /// </summary>
    public void CloseEditeContain()
    {
        editeContain.SetActive(false);
    }

}
