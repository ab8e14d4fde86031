/*
 * Holds another player's role profile from a W2C_ROLE_INFO_RET message. InitData copies the scalar
 * fields and rebuilds two lookup tables: equipment keyed by body part and souls keyed by body id.
 * The two Find methods read these tables, so InitData must run first or they find nothing.
 */
using System;
using System.Collections.Generic;
using LanveTo;

public class FriendData
{
	//属性列表
	private int iAccId { get; set; }
	private string strName { get; set; }
	private Byte iCareer { get; set; }
	private Byte iHero { get; set; }
	private Byte iSex { get; set; }
	private Int16 iLv { get; set; }
	private Int16 iViplv { get; set; }
	private int iGuildId { get; set; }
	private string strGuildName { get; set; }
	private int iBtScore { get; set; }
	private string strSign { get; set; }

    //好友信息对应的装备列表
    public Dictionary<int, EquipBagData> m_dEquipList = new Dictionary<int, EquipBagData>();
    //好友信息对应的灵魂列表
    public Dictionary<int, EquipSoulData> m_dEquipSoulList = new Dictionary<int, EquipSoulData>();

    public void InitData(W2C_ROLE_INFO_RET infoData)
	{
		iAccId = infoData.accId;
		strName = infoData.name;
		iCareer = infoData.career;
		iHero = infoData.hero;
		iSex = infoData.sex;
		iLv = infoData.lv;
		iViplv = infoData.viplv;
		iGuildId = infoData.guildId;
		strGuildName = infoData.guildName;
		iBtScore = infoData.btScore;
		strSign = infoData.sign;

		m_dEquipList.Clear();
		foreach (INFO_EQUIP data in infoData.equips)
		{
			EquipBagData equip = new EquipBagData();
			equip.DataParse(data);
			// Add throws if two equipment records map to the same body part, so each part holds at
			// most one item.
			m_dEquipList.Add(equip.iBodyPartType, equip);
		}

		m_dEquipSoulList.Clear();
		foreach (INFO_SOUL data in infoData.souls)
		{
			EquipSoulData equipSoul = new EquipSoulData();
			equipSoul.DataParse(data);
			// Souls are keyed by bodyId; a repeated bodyId also throws.
			m_dEquipSoulList.Add(equipSoul.bodyId, equipSoul);
		}
	}

	/// <summary>
	/// Returns null rather than throwing when no equipment sits in that slot.
	/// </summary>
	public EquipBagData FindEquipData(int key)
	{
		if (m_dEquipList.ContainsKey(key))
		{
			return m_dEquipList[key];
		}
		return null;
	}

	public EquipSoulData FindEquipSoulData(int key)
	{
		if (m_dEquipSoulList.ContainsKey(key))
		{
			return m_dEquipSoulList[key];
		}
		return null;
	}
}
