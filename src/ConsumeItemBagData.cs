using System;
using LanveTo;
using OBRANOR.Config;

/// <summary>
/// 消耗品: one stack in the item bag. The item's name, text, icon and kind come from R2CfgItem.
/// </summary>
public class ConsumeItemBagData : PackData, IComparable
{
    //数量
    public int iNum { get; set; }

    public ConsumeItemBagData()
    {
    }

    /// <summary>
    /// The item must exist in the R2CfgItem config.
    /// </summary>
    public void DataParse(INFO_ITEM data)
    {
        iUId = data.itemGuid;
        iItemID = data.itemId;
        iNum = data.stack;

        R2CfgItem item = R2ConfigBase<int, R2CfgItem>.dataMap.Get(iItemID);
        strIcon = item.icon;
        iQuality = item.quality;
        iBodyPartType = item.bodyParts;
        iJobType = item.jobType;
        iItemType = item.typeID;
        iItemSubType = item.subType;
        iMainAttrId1 = item.mainAttrID1;
        iMainAttrId1Val = item.mainAttrVal1;
        strName = LanguageRead.TextById(item.lanNameID);
        strDes = LanguageRead.TextById(item.lanDescID);
    }

    /// <summary>
    /// Higher quality first, then by item id, then the older stack (lower uid) first.
    /// </summary>
    public int CompareTo(object obj)
    {
        ConsumeItemBagData other = (ConsumeItemBagData)obj;
        if (iQuality != other.iQuality)
        {
            return other.iQuality.CompareTo(iQuality);
        }
        if (iItemID != other.iItemID)
        {
            return iItemID.CompareTo(other.iItemID);
        }
        return iUId.CompareTo(other.iUId);
    }
}
