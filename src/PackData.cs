/*
 * Builds equipment bag entries from server INFO_EQUIP records and ranks them.
 * EquipBagData.DataParse copies the wire fields and fills static fields from the R2CfgItem entry
 * for the item id. It then runs dataSet, which derives strengthened main values, the four stat
 * totals and the power scores; InfoEquipParse turns an entry back into a record. EquipBagListData
 * keeps entries keyed by unique id in CompareTo order and, per body part, picks the
 * highest-scoring equipment a role may use. PackData holds the fields shared by bag entries.
 */
using System;
using System.Collections.Generic;
using LanveTo;
using OBRANOR.Config;

/// <summary>
/// 装备
/// </summary>
public class EquipBagData : PackData, IComparable
{
	//随机属性
	public List<AttrData> rdmAttrs = new List<AttrData>();
	//宝石列表
	public List<Int16> gems = new List<Int16>();
	/// <summary>
	/// Icon names for the non-zero gem ids, added by DataParse in gem order.
	/// </summary>
	public List<string> gemIconNames = new List<string>();

	public EquipBagData()
	{
	}

	//强化等级
	public int iStrenLv { get; set; }
	//阵法编号
	public int iFmId { get; set; }
	//锁定标理
	public int iLocked { get; set; }
	//穿戴角色id,0表示角色共享
	public int iRoleId { get; set; }
	//使用等级
	public int iLv { get; set; }

	//装备主属性2
	public int iMainAttrId2 { get; set; }
	/// <summary>
	/// Pair 1 comes from PackData; after dataSet both values hold the strengthened amounts, not the
	/// config ones.
	/// </summary>
	public int iMainAttrId2Val { get; set; }

	//力量值基础值
	public int iSTRValueBase { get; set; }
	//力量值
	public int iSTRValue { get; set; }

	//敏捷值基础值
	public int iAGIValueBase { get; set; }
	//敏捷值
	public int iAGIValue { get; set; }

	//智力值基础值
	public int iINTValueBase { get; set; }
	//智力值
	public int iINTValue { get; set; }

	//体力值基础值
	public int iSTAValueBase { get; set; }
	//体力值
	public int iSTAValue { get; set; }
	//首次战力,由静态数据和随机属性的评分计算得出
	public int iFirstScore { get; set; }
	//总战力
	public int iScore { get; set; }

	//是否熔炼
	public bool bSmeltSign { get; set; }

	/// <summary>
	/// Writes back only the fields the server record carries; names, stats and scores are not
	/// included.
	/// </summary>
	public INFO_EQUIP InfoEquipParse()
	{
		INFO_EQUIP data = new INFO_EQUIP();
		data.itemGuid = iUId;
		data.itemId = iItemID;
		data.strenLv = (Int16)iStrenLv;
		data.fmId = (Int16)iFmId;
		data.locked = (Byte)iLocked;
		data.roleId = iRoleId;
		// Cleared before refilling so the record holds exactly this entry's random attributes.
		data.rdmAttrs.Clear();

		foreach (AttrData attr in rdmAttrs)
		{
			INFO_ATTR infoAttr = attr.InfoAttrParse();
			data.rdmAttrs.Add(infoAttr);
		}
		
		// Assigns the same list object, so a later change to gems on either side shows on the
		// other.
		data.gem = gems;

		return data;
	}


	/// <summary>
	/// Order matters: iQuality, the main attribute ids and the other config fields must be set
	/// before dataSet runs, because it reads them.
	/// </summary>
	public void DataParse(INFO_EQUIP data)
	{
		iUId = data.itemGuid;
		iItemID = data.itemId;
		iStrenLv = data.strenLv;
		iFmId = data.fmId;
		iLocked = data.locked;
		rdmAttrs.Clear();
		foreach (INFO_ATTR attr in data.rdmAttrs)
		{
			AttrData newAttr = new AttrData();
			newAttr.DataParse(attr);
			rdmAttrs.Add(newAttr);
		}
		// Like InfoEquipParse, this keeps the record's own list rather than a copy.
		gems = data.gem;
		iRoleId = data.roleId;

		int id = iItemID;
        var item = R2ConfigBase<int, R2CfgItem>.dataMap.Get(id);
        // name and des are language keys, turned into text at the end through LanguageRead.
        string name = item.lanNameID;
        string des = item.lanDescID;
        strIcon = item.icon;
        iQuality = item.quality;
        // iLv comes from the item config, not from the record.
        iLv = item.lv;
        iBodyPartType = item.bodyParts;
        iJobType = item.jobType;
        iMainAttrId1 = item.mainAttrID1;
        iMainAttrId1Val = item.mainAttrVal1;
        iMainAttrId2 = item.mainAttrID2;
        iMainAttrId2Val = item.mainAttrVal2;

		foreach (Int16 gemId in gems)
		{
			// A gem id of 0 marks an empty socket and is skipped here and in dataSet.
			if (gemId != 0)
			{
                var equip = R2ConfigBase<int, R2CfgItem>.dataMap.Get(gemId);
                gemIconNames.Add(equip.icon);
            }
		}

        strName = LanguageRead.TextById(name);
        strDes = LanguageRead.TextById(des);

		// Every parsed entry starts unmarked for smelting.
		bSmeltSign = false;
		dataSet();
	}

	/// <summary>
	/// Derives every computed value from the current fields, so it can be rerun after iStrenLv,
	/// gems or rdmAttrs change.
	/// </summary>
	public void dataSet()
	{
        R2CfgStrengthen rsVo = R2ConfigBase<int, R2CfgStrengthen>.dataMap.Get(iStrenLv);
        R2CfgItem equpVo = R2ConfigBase<int, R2CfgItem>.dataMap.Get(iItemID);
		
        // strenRate is indexed by quality minus one, so quality 1 reads index 0. With mainAttrVal1
        // = 100 and a rate of 1.5, iMainAttrId1Val becomes floor(150.0) = 150.
        float percent = rsVo.strenRate[iQuality-1];
        iMainAttrId1Val = (int)Math.Floor(equpVo.mainAttrVal1 * percent);
        iMainAttrId2Val = (int)Math.Floor(equpVo.mainAttrVal2 * percent);

        
        int str = 0;
        str = GetEquipAttrValById(1);
        // The base value is stored before gem bonuses are added to str below.
        iSTRValueBase = str;
        int agi = 0;
        agi = GetEquipAttrValById(2);
        iAGIValueBase = agi;
        int intell = 0;
        intell = GetEquipAttrValById(3);
        iINTValueBase = intell;
        int sta = 0;
        sta = GetEquipAttrValById(4);
        iSTAValueBase = sta;
        
        
        foreach (Int16 gemId in gems)
        {
            if (gemId != 0)
            {
                R2CfgItem cfgItem = R2ConfigBase<int, R2CfgItem>.dataMap.Get(gemId);
                // Only a gem's first main attribute counts here, and only for ids 1 to 4. Example:
                // random STR 20 plus one gem with attribute 1 worth 5 gives iSTRValueBase 20 and
                // iSTRValue 25.
                if (cfgItem.mainAttrID1 == 1)
                {
                    str += cfgItem.mainAttrVal1;
                }
                else if(cfgItem.mainAttrID1 == 2)
                {
                    agi += cfgItem.mainAttrVal1;
                }
                else if (cfgItem.mainAttrID1 == 3)
                {
                    intell += cfgItem.mainAttrVal1;
                }
                else if (cfgItem.mainAttrID1 == 4)
                {
                    sta += cfgItem.mainAttrVal1;
                }
            }
        }

        iSTRValue = str;
        iAGIValue = agi;
        iINTValue = intell;
        iSTAValue = sta;

		//获取战力分数配置
        Dictionary<int, AttrData> dicScore = Singleton<GameData>.Instance.attrDictionary;

		//静态数据计算的总战力
		int basicScore = iSTRValueBase * dicScore[1].iAttrPerScore
			+ iAGIValueBase * dicScore[2].iAttrPerScore
			+ iINTValueBase * dicScore[3].iAttrPerScore
			+ iSTAValueBase * dicScore[4].iAttrPerScore;

        // basicScore above uses only the base values, so gem bonuses are scored once, in gemScore;
        // attrDictionary must hold keys 1 to 4 or its indexer throws.
        int randomScore = 0;
        // Without a second main attribute only the first one scores; with both, their scores are
        // summed.
        if (iMainAttrId2 == 0)
        {
            // Uses the item's unstrengthened main values; the strengthening rate is applied
            // below.
            randomScore = equpVo.mainAttrVal1 * dicScore[iMainAttrId1].iAttrPerScore;
		}
		else if(iMainAttrId1 != 0)
        {
            
			randomScore = equpVo.mainAttrVal1 * dicScore[iMainAttrId1].iAttrPerScore
				+ equpVo.mainAttrVal2 * dicScore[iMainAttrId2].iAttrPerScore;
		}

		//首次战力
		iFirstScore = randomScore + basicScore;

		//强化增加的战力
		int strenScore = 0;
		// strenScore replaces randomScore in the total instead of adding to it. Example: basic 40,
		// randomScore 100, rate 1.2 and one gem scoring 10 give iFirstScore 140 and iScore 40 +
		// 120 + 10 = 170.
		if (iStrenLv > 0)
		{
			// The cast truncates toward zero; a negative level leaves strenScore at 0.
			strenScore = (int)(rsVo.strenRate[iQuality-1] * randomScore);
        }
		else if(iStrenLv == 0)
		{
            // At level 0 the unscaled main score is used as it is.
            strenScore = randomScore;
		}


		//宝石战力
		int gemScore = 0;
		for (int i = 0; i < gems.Count; i++)
		{
			if (gems[i] == 0)
			{
				continue;
			}

            
            R2CfgItem cgif = R2ConfigBase<int, R2CfgItem>.dataMap.Get(gems[i]);
            // Each filled socket scores its gem's first main value times that attribute's
            // per-point score, whatever the attribute id.
            int score = cgif.mainAttrVal1 * dicScore[cgif.mainAttrID1].iAttrPerScore;
			gemScore += score;

		}

		//总战力
		iScore = basicScore + strenScore + gemScore;
	}


	/// <summary>
	/// Sorts best first: higher quality, then higher level, then higher iScore, then higher iUId
	/// come earlier. It never returns 0.
	/// </summary>
	public int CompareTo(object obj)
	{
		try
		{
			// An argument that is not an EquipBagData yields null here, and the next line throws;
			// the catch rethrows it as a plain Exception that carries only the message.
			EquipBagData e = obj as EquipBagData;
			if (this.iQuality > e.iQuality)
			{
				return -1;
			}
			else if (this.iQuality == e.iQuality)
			{
				if (this.iLv > e.iLv)
				{
					return -1;
				}
				else if (this.iLv == e.iLv)
				{
					if (this.iScore > e.iScore)
					{
						return -1;
					}
					else if (this.iScore == e.iScore)
					{
						
						if (this.iUId > e.iUId)
						{
							return -1;
						}
						else
						{
							return 1;
						}
					}
					else
					{
						return 1;
					}
				}
				else
				{
					return 1;
				}
			}
			else
			{
				return 1;
			}
		}
		catch (Exception e)
		{

			throw new Exception(e.Message);
		}
	}

	/// <summary>
	/// Returns the value of the first random attribute with this id, or 0 when none has it, so a
	/// missing stat and a zero stat look the same.
	/// </summary>
	public int GetEquipAttrValById(byte id)
	{
		int val = 0;
		for (int i = 0; i < rdmAttrs.Count; i++)
		{
			if (rdmAttrs[i].iAttrId == id)
			{
				return rdmAttrs[i].iAttrVal;
			}
		}
		return val;
	}
}

//装备栏数据
public class EquipBagListData
{
	/// <summary>
	/// Keyed by iUId; InitData and UpdateItems refill it in CompareTo order.
	/// </summary>
	public Dictionary<int, EquipBagData> m_equipBagListData = new Dictionary<int, EquipBagData>();

	private List<EquipBagData> m_equipDataList = new List<EquipBagData>();

	public EquipBagListData()
	{
	}

	public void InitData(List<INFO_EQUIP> dataList)
	{
		m_equipBagListData.Clear();

		List<EquipBagData> tempList = new List<EquipBagData>();

		foreach (INFO_EQUIP data in dataList)
		{
			EquipBagData item = new EquipBagData();
			item.DataParse(data);
			tempList.Add(item);

		}
		tempList.Sort();

		foreach (EquipBagData item in tempList)
		{
			// Add throws on a repeated iUId.
			m_equipBagListData.Add(item.iUId, item);
		}
	}

	public bool InitSign()
	{
		if (m_equipBagListData.Count > 0)
		{
			return true;
		}
		return false;
	}

	public void UpdateItems(List<INFO_EQUIP> dataList)
	{
		List<EquipBagData> tempList = new List<EquipBagData>();
		foreach (INFO_EQUIP data in dataList)
		{
			EquipBagData item = new EquipBagData();
			item.DataParse(data);
			tempList.Add(item);
		}

		foreach (EquipBagData item in tempList)
		{
			int key = item.iUId;
			if (m_equipBagListData.ContainsKey(key))
			{
				// A repeated id in one batch keeps the last record.
				m_equipBagListData[key] = item;
			}
			else
			{
				m_equipBagListData.Add(key, item);
			}
		}

		List<EquipBagData> listTemp = new List<EquipBagData>();
		foreach (EquipBagData data in m_equipBagListData.Values)
		{
			listTemp.Add(data);
		}
		listTemp.Sort();
		// Cleared and refilled so the merged entries are inserted again in CompareTo order.
		m_equipBagListData.Clear();
		foreach (EquipBagData obj in listTemp)
		{
			m_equipBagListData.Add(obj.iUId, obj);
		}

	}

	/// <summary>
	/// Replaces only an entry already in the bag. An unknown iUId is parsed and then dropped, and
	/// the order is not re-sorted even if the score changed.
	/// </summary>
	public void UpdateItem(INFO_EQUIP data)
	{
		EquipBagData item = new EquipBagData();
		item.DataParse(data);
		int key = item.iUId;
		if (m_equipBagListData.ContainsKey(key))
		{
			m_equipBagListData[key] = item;
		}
	}

	public void DeleteItems(List<int> keyList)
	{
		for (int i = 0; i < keyList.Count; i++)
		{
			int key = keyList[i];
			// Ids not in the bag are ignored.
			m_equipBagListData.Remove(key);
		}
	}

	/// <summary>
	/// Tells whether the bag holds a better item for one slot than the item with uid equipUId. It
	/// filters and sorts by score, then returns false when no item fits or when the top fitting
	/// item is equipUId itself.
	/// </summary>
	public bool BetterSign(int bodyPartType, int equipUId, byte iCareer, int iRoleId)
	{
        EquipBagData equip = null;

        List<EquipBagData> bagEquips = new List<EquipBagData>();
        foreach (EquipBagData eb in m_equipBagListData.Values)
        {
            // Items up to ten levels above the player still count: at player level 30 the cap is
            // 40.
            if (eb.iLv <= Singleton<GameData>.Instance.playerData.iLv + 10)
            {
                bagEquips.Add(eb);
            }
        }

        // Unlike CompareTo, this puts score first, then level, quality and iUId, all descending.
        bagEquips.Sort(delegate(EquipBagData obj1, EquipBagData obj2)
        {
            if (obj1.iScore > obj2.iScore)
            {
                return -1;
            }
            else if (obj1.iScore == obj2.iScore)
            {
                if (obj1.iLv > obj2.iLv)
                {
                    return -1;
                }
                else if (obj1.iLv == obj2.iLv)
                {
                    if (obj1.iQuality > obj2.iQuality)
                    {
                        return -1;
                    }
                    else if (obj1.iQuality == obj2.iQuality)
                    {
                        if (obj1.iUId > obj2.iUId)
                        {
                            return -1;
                        }
                        else
                        {
                            return 1;
                        }
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                return 1;
            }
        });

        for (int i=0;i<bagEquips.Count;i++)
        {
            EquipBagData tempEquip = bagEquips[i];
            if (tempEquip.iBodyPartType == bodyPartType)
            {
                // roleId 0 marks shared equipment; jobType 0 fits every career.
                if (tempEquip.iRoleId == 0 || tempEquip.iRoleId == iRoleId)
                {
                    if (tempEquip.iJobType == 0 || tempEquip.iJobType == iCareer)
                    {
                        equip = tempEquip;
                        break;
                    }
                }
            }
        }

        if (equip == null)
        {
            return false;
        }

		if (equip.iUId == equipUId)
		{
			return false;
		}
		

		return true;
	}

	/// <summary>
	/// For each body part 1 to 10, picks the top candidate with the same filter and ordering as
	/// BetterSign and returns its uid only when that candidate is shared (roleId 0).
	/// </summary>
	public List<int> BetterEquips(byte iCareer, int iRoleId)
    {
        List<int> betterEquipList = new List<int>();
        betterEquipList.Clear();

        //寻找装备槽中的更好的装备
        List<EquipBagData> bagEquips = new List<EquipBagData>();
        foreach (EquipBagData eb in m_equipBagListData.Values)
        {
			if (eb.iLv <= Singleton<GameData>.Instance.playerData.iLv + 10)
			{
				bagEquips.Add(eb);
            }
        }

        bagEquips.Sort(delegate(EquipBagData obj1, EquipBagData obj2)
        {
            if (obj1.iScore > obj2.iScore)
            {
                return -1;
            }
            else if (obj1.iScore == obj2.iScore)
            {
                if (obj1.iLv > obj2.iLv)
                {
                    return -1;
                }
                else if (obj1.iLv == obj2.iLv)
                {
                    if (obj1.iQuality > obj2.iQuality)
                    {
                        return -1;
                    }
                    else if (obj1.iQuality == obj2.iQuality)
                    {
                        if (obj1.iUId > obj2.iUId)
                        {
                            return -1;
                        }
                        else
                        {
                            return 1;
                        }
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                return 1;
            }
        });


        for (int i = 1; i <= 10; i++)
        {
            for (int j = 0; j < bagEquips.Count; j++)
            {
                EquipBagData equip = bagEquips[j];
                if (equip.iBodyPartType == i)
                {
                    if (equip.iRoleId == 0 || equip.iRoleId == iRoleId)
                    {
                        if (equip.iJobType == 0 || equip.iJobType == iCareer)
                        {
							// If the top match carries this role's id, the slot adds nothing, and
							// the break still ends the search for that slot.
							if (equip.iRoleId == 0)
							{
								betterEquipList.Add(equip.iUId);
							}
                            break;
                        }                   
                    }
                }
            }
        }
        return betterEquipList;
    }
}

/// <summary>
/// Base fields shared by bag entries; EquipBagData fills the static ones from item config during
/// DataParse.
/// </summary>
public class PackData
{
	public PackData()
	{
	}

	//全局ID
	public int iUId { get; set; }
	//物品ID
	public Int16 iItemID { get; set; }
	//物品名
	public string strName { get; set; }
	//物品描述
	public string strDes { get; set; }
	//物品图片
	public string strIcon { get; set; }
	//装备品质
	public int iQuality { get; set; }
	//装备部位
	public int iBodyPartType { get; set; }
	//职业
	public int iJobType { get; set; }
	//物品类型
	public int iItemType { get; set; }
	//物品子类型
	public int iItemSubType { get; set; }
	//主属性1
	public int iMainAttrId1 { get; set; }
	/// <summary>
	/// Value for iMainAttrId1; EquipBagData overwrites it with the strengthened amount in dataSet.
	/// </summary>
	public int iMainAttrId1Val { get; set; }
}

/// <summary>
/// 背包栏数据
/// </summary>
public class PackListData
{
	public PackListData()
	{
	}
}
