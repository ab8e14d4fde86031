/*
 * Holds the consumable bag as a dictionary keyed by each item's unique id, built from server
 * INFO_ITEM records. InitData replaces the whole contents, UpdateItems merges new records in, and
 * DeleteItems removes by id. Both loading methods parse each record into a ConsumeItemBagData,
 * sort with that type's own comparison and insert in sorted order. The two lookups scan the
 * dictionary by item id and take the first match.
 */
using System;
using System.Collections.Generic;
using LanveTo;
using OBRANOR.Config;

//消耗品栏数据
public class ConsumeItemBagListData
{
	/// <summary>
	/// Keyed by iUId; insertion order follows the last sort.
	/// </summary>
	public Dictionary<int, ConsumeItemBagData> m_consumeItemBagListData = new Dictionary<int, ConsumeItemBagData>();

	public ConsumeItemBagListData()
	{
	}

	public void InitData(List<INFO_ITEM> dataList)
	{
		m_consumeItemBagListData.Clear();

		List<ConsumeItemBagData> tempList = new List<ConsumeItemBagData>();
		foreach(INFO_ITEM data in dataList)
		{
            ConsumeItemBagData item = new ConsumeItemBagData();
			item.DataParse(data);

            tempList.Add(item);
        }

        tempList.Sort();

        foreach (ConsumeItemBagData item in tempList)
        {
            // Add throws if two records share an iUId, so InitData expects unique ids.
            m_consumeItemBagListData.Add(item.iUId, item);
        }
	}

	public bool InitSign()
	{
		if (m_consumeItemBagListData.Count > 0)
		{
			return true;
		}
		return false;
	}

	public void UpdateItems(List<INFO_ITEM> dataList)
	{
        List<ConsumeItemBagData> tempList = new List<ConsumeItemBagData>();
        foreach (INFO_ITEM data in dataList)
		{
            ConsumeItemBagData item = new ConsumeItemBagData();
			item.DataParse(data);
            tempList.Add(item);
        }

        foreach (ConsumeItemBagData item in tempList)
        {
            // A repeated id replaces the earlier entry, so the last record for an id wins.
            int key = item.iUId;
            if (m_consumeItemBagListData.ContainsKey(key))
            {
                m_consumeItemBagListData[key] = item;
            }
            else
            {
                m_consumeItemBagListData.Add(key, item);
            }
        }

        List<ConsumeItemBagData> listTemp = new List<ConsumeItemBagData>();
        foreach(ConsumeItemBagData data in m_consumeItemBagListData.Values)
        {
            listTemp.Add(data);
        }
        listTemp.Sort();
        // Cleared and refilled so that all entries, merged ones included, are inserted again in
        // sorted order.
        m_consumeItemBagListData.Clear();
        foreach(ConsumeItemBagData	obj in listTemp)
        {
            m_consumeItemBagListData.Add(obj.iUId,obj);
        }

    }

	public void DeleteItems(List<int> keyList)
	{
		for (int i = 0; i < keyList.Count; i++)
		{
			int key = keyList[i];
			// Remove ignores ids that are not present.
			m_consumeItemBagListData.Remove(key);
		}
	}

	//查找物品
	public ConsumeItemBagData findItemByItemID(short itemID)
	{
		foreach (KeyValuePair<int, ConsumeItemBagData> item in m_consumeItemBagListData)
		{
			if (item.Value.iItemID == itemID)
			{
				return item.Value;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the count of the first matching entry only, not a sum over entries with the same
	/// item id; 0 when none matches.
	/// </summary>
	public int findItemNumByItemID(short itemID)
	{
		foreach (KeyValuePair<int, ConsumeItemBagData> item in m_consumeItemBagListData)
		{
			if (item.Value.iItemID == itemID)
			{
				return item.Value.iNum;
			}
		}
		return 0;
	}
}
