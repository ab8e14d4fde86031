/*
 * Keeps a preview attribute list that InitData rebuilds wholesale from server records.
 */
using UnityEngine;
using System.Collections.Generic;
using LanveTo;
using R2;

public class AttrPreviewData 
{
    public List<AttrData> attrDatas = new List<AttrData>();

    public void InitData(List<INFO_ATTR> dataList)
    {
        attrDatas.Clear();
        foreach (var item in dataList)
        {
            AttrData _data = new AttrData();
            _data.DataParse(item);
            attrDatas.Add(_data);
        }
    }

    /// <summary>
    /// Linear search returning the first matching id's value; a missing id returns 0, which looks
    /// the same as a stored zero.
    /// </summary>
    public int GetAttrValById(byte id)
    {
        int _val = 0;

        for (int i = 0; i < attrDatas.Count; i++)
        {
            if (attrDatas[i].iAttrId == id)
            {
                return attrDatas[i].iAttrVal;
            }
        }

        return _val;
    }
}
