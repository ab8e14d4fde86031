/*
 * Mirrors server soul records per body part: each INFO_SOUL is copied field by field into an
 * EquipSoulData and stored in a dictionary keyed by bodyId.
 */
using UnityEngine;
using System.Collections.Generic;
using LanveTo;

public class EquipSoulData  {

    public byte bodyId { get; set; }
    public byte lv { get; set; }
    public byte reallyLv { get; set; }
    public byte isDoubleAttr { get; set; }
    public byte needBreak { get; set; }

    public void DataParse(INFO_SOUL data)
    {
        bodyId = data.bodyId;
        lv = data.lv;
        reallyLv = data.reallyLv;
        isDoubleAttr = data.isDoubleAttr;
        needBreak = data.needBreak;
    }
}

public class EquipSoulListData
{
    public Dictionary<byte, EquipSoulData> m_equipSoulListData = new Dictionary<byte, EquipSoulData>();

    public void InitData(List<INFO_SOUL> dataList)
    {
        m_equipSoulListData.Clear();
        foreach (INFO_SOUL item in dataList)
        {
            EquipSoulData _data = new EquipSoulData();
            _data.DataParse(item);
            // Dictionary.Add throws on a repeated bodyId, so the incoming list must hold at most
            // one record per body part.
            m_equipSoulListData.Add(item.bodyId, _data);
        }
    }

    public bool IsEquipSoulByBodyId(byte bodyId)
    {
        if (m_equipSoulListData.ContainsKey(bodyId))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 修改神炼，
    /// </summary>
    /// <param name="data"></param>
    public void UpdateSoul(INFO_SOUL data)
    {
        EquipSoulData _todate = new EquipSoulData();
        _todate.DataParse(data);

        // Replaces the stored object instead of updating it, so references taken earlier still
        // show the old values.
        if (IsEquipSoulByBodyId(data.bodyId))
        {
            m_equipSoulListData[data.bodyId] = _todate;
        }
        else
        {
            m_equipSoulListData.Add(data.bodyId, _todate);
        }
    }
}
