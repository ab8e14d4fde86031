/*
 * Builds a two-section attribute list for one mercenary slot and stacks its rows vertically. Show
 * sorts the slot's attributes into list1 (ids up to ATTR_STA, placed under attname1) and list2
 * (all others, placed under attname2). Both lists are pools of prefab rows that grow on demand and
 * are reused by later calls. ResetPosition lays out titles and rows from their measured heights,
 * and Update calls it every frame so the layout follows any size change in the rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class MercDetail_MoreAtt : MonoBehaviour
{
	public GameObject prefab;
	public Transform parent;
	public Transform attname1;
	public Transform attname2;
	public UIButton backBtn;
	/// <summary>
	/// Row pools kept across Show calls; a row is created only when the running index passes the
	/// current count.
	/// </summary>
	List<MercenaryAttMore> list1 = new List<MercenaryAttMore>();
	List<MercenaryAttMore> list2 = new List<MercenaryAttMore>();
	public System.Action callBack;
	MercenarySlotInfo m_slot;
	/// <summary>
	/// x shifts both titles left, y is the gap under a title before its first row, z is the extra
	/// gap before the second title.
	/// </summary>
	public Vector3 titleOffset;
	/// <summary>
	/// Spacing added between consecutive rows in each section.
	/// </summary>
	public int LineDis;

	void Awake()
	{
		EventDelegate.Add( backBtn.onClick,new EventDelegate.Callback(OnBack));
	}

	void OnBack()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Stores the slot so getAttValue can read it, then fills rows in attribute order with separate
	/// running indexes for the two sections.
	/// </summary>
	public void Show(MercenarySlotInfo slot)
	{
		gameObject.SetActive(true);
		m_slot = slot;
		int index1 = 0;
		int index2 = 0;
		for (int i = 0; i < slot.attrs.Count; i++)
		{
			// Minimum and maximum attack get no rows of their own; they are read back through
			// getAttValue when ATTR_ATT is met.
			if (slot.attrs[i].attrId == (byte)AttrEnum.ATTR_ATT_MIN || slot.attrs[i].attrId == (byte)AttrEnum.ATTR_ATT_MAX)
			{
				continue;
			}
			// Relies on the attribute ids being ordered so that every id up to ATTR_STA is a basic
			// stat for the first section.
			if(slot.attrs[i].attrId <= (byte)AttrEnum.ATTR_STA)
			{
				if (index1 >= list1.Count)
				{
					MercenaryAttMore att = GameObjectTools.InstantiateToPoint(prefab, parent).GetComponent<MercenaryAttMore>();
					list1.Add(att);
				}
				list1[index1].Show((AttrEnum)slot.attrs[i].attrId, slot.mercnaryInfo.mercBase.career, slot.attrs[i].attrVal);

				index1++;
			}
			else
			{
				if (slot.attrs[i].attrId == (byte)AttrEnum.ATTR_ATT)
				{
					if (index2 >= list2.Count)
					{
						MercenaryAttMore att = GameObjectTools.InstantiateToPoint(prefab, parent).GetComponent<MercenaryAttMore>();
						list2.Add(att);
					}
					// The attack row gets the minimum and maximum attack values instead of the
					// ATTR_ATT value itself.
					list2[index2].Show(AttrEnum.ATTR_ATT, slot.mercnaryInfo.mercBase.career, getAttValue(AttrEnum.ATTR_ATT_MIN), getAttValue( AttrEnum.ATTR_ATT_MAX));
				}
				else
				{
                    // ATTR_DEF_C is skipped before index2 moves, so it takes up no row.
                    if (slot.attrs[i].attrId == (byte)AttrEnum.ATTR_DEF_C)
                    {
                        continue;
                    }
					if (index2 >= list2.Count)
					{
						MercenaryAttMore att = GameObjectTools.InstantiateToPoint(prefab, parent).GetComponent<MercenaryAttMore>();
						list2.Add(att);
					}
					list2[index2].Show((AttrEnum)slot.attrs[i].attrId, slot.mercnaryInfo.mercBase.career, slot.attrs[i].attrVal);
				}
				index2++;
			}
		}
		// Lays out at once so the rows are placed before the next Update runs.
		ResetPosition();
	}

	/// <summary>
	/// Linear search of the stored slot; returns the first matching value, or 0 when the attribute
	/// is absent.
	/// </summary>
	int getAttValue(AttrEnum att)
	{
		int v = 0;
		for (int i = 0; i < m_slot.attrs.Count; i++)
		{
			if(m_slot.attrs[i].attrId == (int)att)
			{
				v = m_slot.attrs[i].attrVal;
				break;
			}
		}
		return v;
	}

	void Update()
	{
		ResetPosition();
	}

	/// <summary>
	/// Each row sits below the previous element by that element's height plus LineDis. Example:
	/// title height 30, LineDis 10, titleOffset.y 5 puts the first row at y = -5 - 40 = -45. A
	/// following row after a first row 50 high lands at -45 - 60 = -105.
	/// </summary>
	void ResetPosition()
	{
		float height = 0;
		float current = 0;
		Vector3 pos = Vector3.zero;

		attname1.localPosition = Vector3.zero - new Vector3(titleOffset.x, 0, 0);
		// height always holds the size of the element just placed, so the next row is offset by
		// it.
		height = NGUIMath.CalculateRelativeWidgetBounds(attname1).size.y;
		pos = attname1.localPosition;
        pos.y -= titleOffset.y;
        pos.x = 0;
		for (int i = 0; i < list1.Count; i++)
		{
			current = NGUIMath.CalculateRelativeWidgetBounds(list1[i].transform).size.y;
			list1[i].transform.localPosition = pos - new Vector3(0, height + LineDis, 0);

			height = current;
			pos = list1[i].transform.localPosition;
		}

        // Starts the second title below the last first-section row, offset by that row's height
        // and titleOffset.z, without LineDis.
        pos.y -= titleOffset.z;
		current = NGUIMath.CalculateRelativeWidgetBounds(attname2).size.y;
		attname2.transform.localPosition = pos - new Vector3(titleOffset.x, height, 0);

		height = current;
		pos = attname2.transform.localPosition;
        pos.x = 0;
        pos.y -= titleOffset.y;
		for (int i = 0; i < list2.Count; i++)
		{
			current = NGUIMath.CalculateRelativeWidgetBounds(list2[i].transform).size.y;
			list2[i].transform.localPosition = pos - new Vector3(0, height + LineDis, 0);

			height = current;
			pos = list2[i].transform.localPosition;
		}
	}
}
