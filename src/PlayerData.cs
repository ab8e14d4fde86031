/*
 * Holds the signed-in player's account state. DataParse copies it from a W2C_ACCOUNT_INFO message,
 * picks the portrait from hero config and logs the account id. The static tables give per-career
 * icon and name keys.
 */
using System;
using LanveTo;
using OBRANOR.Config;
using UnityEngine;

/// <summary>
/// 玩家数据
/// </summary>
public class PlayerData
{
	//静态数据
	public static string[] careerIconName = { string.Empty, "Career_Warrior", "Career_Ranger", "Career_Master" };
	/// <summary>
	/// Both tables are indexed by career value. Index 0 is an empty string, so careers 1 to 3 map
	/// straight to their entries.
	/// </summary>
	public static string[] careerName = { string.Empty, "Basic_5", "Basic_6", "Basic_7" };

	public int iAccId { get; set; }
	public int iTmServer { get; set; }
	public string strRoleName { get; set; }
	public byte iCareer { get; set; }
	public byte iSex { get; set; }
	public byte iVipLv { get; set; }
	public int iVipExp { get; set; }
	public Int16 iCurMapId { get; set; }
	public Int16 iMaxMapId { get; set; }
	public Int16 iMaxStay { get; set; }
	public Int16 iLv { get; set; }
	public Int64 iExpr { get; set; }
	public Int64 iGold { get; set; }
	public int iDiamond { get; set; }
	public int iMelt { get; set; }
	public int iHonor { get; set; }
	public int iPrestige { get; set; }
	public int iGuildId { get; set; }
	public string strGuildName { get; set; }
	public int iGuideGold { get; set; }
	public Int16 iGemLuck { get; set; }

	public string strIcon { get; set; }
	//技能经验值
	public int SkillExp { get; set; }
	public string strSign { get; set; }
	public void DataParse(W2C_ACCOUNT_INFO data)
	{
		iAccId = data.accId;
		iTmServer = data.tmServer;
		strRoleName = data.roleName;
		iCareer = data.career;
		iSex = data.sex;
		iVipLv = data.viplv;
		iVipExp = data.vipexp;
		iCurMapId = data.curMapId;
		iMaxMapId = data.maxMapId;
		iMaxStay = data.maxStay;
		iLv = data.lv;
		iExpr = data.expr;
		iGold = data.gold;
		iDiamond = data.diamond;
		iMelt = data.melt;
		iHonor = data.honor;
		iPrestige = data.prestige;
		iGuildId = data.guildId;
		strGuildName = data.guildName;
		iGuideGold = data.guildGold;
		iGemLuck = data.gemLuck;

		// The hero config is looked up by career, then its icon array is indexed by sex, so iSex
		// must be a valid index into that array.
		var hero = R2ConfigBase<int, R2CfgHero>.dataMap.Get(iCareer);
		strIcon = hero.icon[iSex];

		SkillExp = data.skillExpr;

		strSign = data.sign;
        // Writes the account id to the Unity log on every parse.
        UnityEngine.Debug.LogFormat("accId: {0}", iAccId);
    }
}
