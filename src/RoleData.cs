/*
 * Keeps the role's attribute list and power score. InitParse replaces the whole list, while
 * UpdateParse merges changed attributes into it by id.
 */
using System.Collections.Generic;
using LanveTo;

/// <summary>
/// 角色数据
/// </summary>
public class RoleData
{
	//角色属性
	public List<AttrData> attrList = new List<AttrData>();
	//角色战力
	public int iBtScore { get; set; }

	public void InitParse(W2C_ROLE_ATTR_INIT data)
	{
		iBtScore = data.btScore;
		List<INFO_ATTR> attrs = data.attrs;
		attrList.Clear();
		foreach (INFO_ATTR attr in attrs)
		{
			AttrData newAttr = new AttrData();
			newAttr.DataParse(attr);
			attrList.Add(newAttr);
		}
	}
	/// <summary>
	/// Attributes absent from the message keep their old values; the score is overwritten each
	/// time.
	/// </summary>
	public void UpdateParse(W2C_ROLE_ATTR data)
	{
		iBtScore = data.btScore;
		List<INFO_ATTR> attrs = data.attrs;
		foreach (INFO_ATTR attr in attrs)
		{
			AttrData newAttr = new AttrData();
			newAttr.DataParse(attr);
			UpdateByData(newAttr);
		}
	}

	/// <summary>
	/// Also returns 0 for an absent id, so use ContainSignById to tell a missing attribute from a
	/// zero one.
	/// </summary>
	public int GetAttrValById(byte id)
	{
		int val = 0;
		for (int i = 0; i < attrList.Count; i++)
		{
			if (attrList[i].iAttrId == id)
			{
				val = attrList[i].iAttrVal;
				return val;
			}
		}
		return val;
	}

	public bool ContainSignById(byte id)
	{
		for (int i = 0; i < attrList.Count; i++)
		{
			if (attrList[i].iAttrId == id)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Replaces the first entry with the same id, or appends when none exists.
	/// </summary>
	public void UpdateByData(AttrData data)
	{
		for (int i = 0; i < attrList.Count; i++)
		{
			if (attrList[i].iAttrId == data.iAttrId)
			{
				attrList[i] = data;
				return;
			}
		}
		attrList.Add(data);
	}
}
