/*
 * Drives the gem compose window. showUI reads the selected bag item through GameData.itemGuid and
 * looks up its gem config. It then fills the name, icon, gold, source-item and luck widgets and
 * records whether the player has enough gold. The UpBtn handler uses that flag either to send the
 * compose request or to show a GemUp confirm box.
 */
using UnityEngine;
using message;
using OBRANOR.Config;

/// <summary>
/// 宝石合成
/// </summary>
public class GemUpWindow : WindowBase
{
	ConsumeItemBagData m_consumeItemBagData;
	/// <summary>
	/// Records whether the player's gold covers the compose cost. showUI sets it and the UpBtn
	/// handler checks it.
	/// </summary>
	private bool m_bJinbiSign = true;

    void Awake()
    {
        m_bJinbiSign = true;
    }

    void Start()
    {
        showUI();
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "UpBtn":
                // With too little gold the request is not sent. Once the player has ticked the
                // don't-show option and confirmed, MsgBoxMgr skips the GemUp box entirely.
                if (m_bJinbiSign == false)
                {
                    MsgBoxMgr.Instance.ShowConfirmBox(ConfirmBoxID.GemUp, LanguageRead.TextById("dialog1002"), LanguageRead.TextById("dialog1004"), ok =>
                    {
                    });
					return;
                }
                //宝石合成
                Singleton<PackLogic>.Instance.SendGemCompose(m_consumeItemBagData.iItemID);
                break;
        }
    }
    public void showUI()
    {
        m_consumeItemBagData = Singleton<GameData>.Instance.consumeItemBagListData.m_consumeItemBagListData[Singleton<GameData>.Instance.itemGuid];

		if(m_consumeItemBagData == null)
		{
			return;
		}

		//秤配置
		R2CfgGem R2CfgGemTemp = DictionaryExtend.Get<int, R2CfgGem>(R2ConfigBase<int, R2CfgGem>.dataMap, m_consumeItemBagData.iItemID);
		
		int iGold = R2CfgGemTemp.gold;
		short m_fromID = (short)R2CfgGemTemp.fromID;
		string m_strSoulName = string.Empty;
		int m_ownSoulNum = 0;
		// Only a positive fromID looks up a source item. With 0 the name stays empty, the owned
		// count stays 0 and the requirement label is hidden below.
		if(m_fromID > 0)
		{
			R2CfgItem R2CfgItemTemp = DictionaryExtend.Get<int, R2CfgItem>(R2ConfigBase<int, R2CfgItem>.dataMap, m_fromID);
			m_strSoulName = LanguageRead.TextById(R2CfgItemTemp.lanNameID);
			m_ownSoulNum = Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(m_fromID);
		}
		int m_needSoulNum = R2CfgGemTemp.fromNum;
		int m_maxSoulNum = R2CfgGemTemp.maxLuck;
		
		UILabel gemName = this.transform.FindChild("Center/NameBg/Name").GetComponent<UILabel>();
		gemName.text = m_consumeItemBagData.strName;
		
		UISprite gemIcon = this.transform.FindChild("Center/IconBg/Icon").GetComponent<UISprite>();
		gemIcon.spriteName = m_consumeItemBagData.strIcon;
		
		UILabel needGold = this.transform.FindChild("Center/GoldNum").GetComponent<UILabel>();
		string needGoldStr = string.Empty;
		long Gold = Singleton<GameData>.Instance.playerData.iGold;
		// NGUI colour tags show the owned amount in red or green. Needing 500 with 300 owned gives
		// "[dd0000]300[ffffff]/500" and clears the flag.
		if(iGold > Gold)
		{
			needGoldStr = "[dd0000]" + Gold + "[ffffff]/" +  iGold;
			m_bJinbiSign = false;
		}
		else
		{
			needGoldStr = "[00dd1f]" + Gold + "[ffffff]/" +  iGold;
			m_bJinbiSign = true;
		}
		needGold.text = needGoldStr;
		
		UILabel needGem = this.transform.FindChild("Center/GemNeed").GetComponent<UILabel>();
		string needGemStr = LanguageRead.TextById("Backpack1020");
		if(m_fromID == 0)
		{
			needGem.gameObject.SetActive(false);
		}
		else
		{	
			needGem.gameObject.SetActive(true);
			if(m_needSoulNum > m_ownSoulNum)
			{
				// When the owned count is short of the required count, only the owned count is
				// prefixed with a red tag.
				needGemStr = string.Format(needGemStr, m_strSoulName, m_needSoulNum, "[ed1313]" + m_ownSoulNum);
			}
			else
			{		
				needGemStr = string.Format(needGemStr, m_strSoulName, m_needSoulNum, m_ownSoulNum);
			}
		}

		needGem.text = needGemStr;
		
		UILabel curSoulNum = this.transform.FindChild("Center/LuckNum").GetComponent<UILabel>();
		string curSoulNumStr = Singleton<GameData>.Instance.playerData.iGemLuck + "/" + m_maxSoulNum;;
		curSoulNum.text = curSoulNumStr;
		
		UIProgressBar progress = this.transform.FindChild("Center/ProgressBar").GetComponent<UIProgressBar>();
		// The cast makes the division floating point, so 10 luck of 20 gives 0.5 rather than 0.
		// Values above 1, such as 30 of 20, are clamped.
		float f_progress = (float)Singleton<GameData>.Instance.playerData.iGemLuck/m_maxSoulNum;
		if(f_progress > 1)
		{
			f_progress = 1.0f;
		}
		progress.value = f_progress;
    }
}
