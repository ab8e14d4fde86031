/*
 * Lists bag items that can go into the currently selected body slot. Awake reads the slot from
 * GameData, copies and sorts every bag entry, and keeps the keys that pass the slot, iRoleId,
 * career and level checks. It then toggles the empty-list tip and calls TabAddItems. That method
 * loads the item prefab asynchronously, clears tabObject, and adds one EquipChooseItem per kept
 * key in sorted order, marked as a change choice.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AddEquipChangeItem : MonoBehaviour 
{
	public GameObject tipsLabel;
	public UIGrid tabObject;
	private ItemBodyPartType type;
	private Dictionary<int, EquipBagData> equipBagList;
	/// <summary>
	/// Unique ids of the kept items in display order; filled by Awake and read by the TabAddItems
	/// callback.
	/// </summary>
	private List<int> equipKeyList = new List<int>();
	
	void Awake()
	{	
		type = Singleton<GameData>.Instance.partType;
		// With no slot selected, Awake stops here: the list stays empty, the tip label keeps its
		// scene state and no rows are built.
		if (type == ItemBodyPartType.ItemBodyPart_Null)
			return;
		//筛选符合部位和职业的装备数据
		equipBagList = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData;
 
		List<EquipBagData> tempEquipList = new List<EquipBagData>();
		foreach (EquipBagData info in equipBagList.Values)
		{
			tempEquipList.Add(info);
		}
		
		//初始化排序装备数据，以便于显示装备数据遵从评分降序排列
		tempEquipList.Sort((EquipBagData obj1, EquipBagData obj2)=>
		{
			int result;       
			if(obj1.iScore > obj2.iScore)               
			{
				result = -1;               
			}               
			else if(obj1.iScore == obj2.iScore)               
			{                   
				if(obj1.iLv > obj2.iLv)                   
				{                       
					result = -1;                   
				}                   
				else if(obj1.iLv == obj2.iLv)                   
				{                       
					if(obj1.iQuality > obj2.iQuality)                       
					{                           
						result = -1;                       
					}                       
					else if(obj1.iQuality == obj2.iQuality)                       
					{                           
						if(obj1.iUId > obj2.iUId)                           
						{                               
							result = -1;                           
						}                           
						else                           
						{                               
							result = 1;                           
						}                       
					}                       
					else                       
					{                           
						result = 1;                       
					}                   
				}                  
				else                   
				{                       
					result = 1;                   
				}               
			}               
			else               
			{                   
				result = 1;               
			}               
			return result;
		});

	
		equipKeyList.Clear();
		for (int i=0; i<tempEquipList.Count; i++)
		{
			EquipBagData equipList = tempEquipList[i];
			// Keeps an item only if its slot matches, iRoleId is 0, its job type is 0 or the
			// role's career, and its level is at most the player's level plus 10; a level 20
			// player sees items up to level 30.
			if (equipList.iBodyPartType == (int)type
				&& equipList.iRoleId == 0)
			{	
				if(equipList.iJobType == 0 || equipList.iJobType == Singleton<GameData>.Instance.roleCareer)
				{
					if (equipList.iLv <= Singleton<GameData>.Instance.playerData.iLv + 10)//装备等级上限(+10级)
					{
						equipKeyList.Add(equipList.iUId);
					}
				}
			}
		}
		
		if(equipKeyList.Count == 0)
		{
			tipsLabel.SetActive(true);
		}
		else
		{
			tipsLabel.SetActive(false);
		}
		
		TabAddItems();
	}
	
	void Start() 
	{
		
	}

	void Update() 
	{
		
	}

	public void TabAddItems()
	{
		Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>("Prefabs/EquipChooseItem.prefab", (GameObject thePrefabObject) =>
		{
			int count = equipKeyList.Count;
			
			// Destroy takes effect at the end of the frame, so childCount stays the same during
			// this loop and every old row is visited.
			for (int grdChildId=0; grdChildId<tabObject.transform.childCount; grdChildId++)//删除所有孩子
			{
				GameObject gridChild = tabObject.transform.GetChild(grdChildId).gameObject;
				Destroy(gridChild);
			}
			
			for (int i=0; i<count; i++)
			{
				GameObject itemPrefab = GameObject.Instantiate(thePrefabObject) as GameObject;
				itemPrefab.transform.parent = tabObject.transform;
				itemPrefab.name = "item_" + i;
				itemPrefab.transform.localScale = new Vector3(1f, 1f, 1f);
				EquipChooseItem equip = itemPrefab.GetComponent<EquipChooseItem>();
				equip.iEquipId = equipKeyList[i];
				// Marks these rows as change choices, unlike the equipChoose type that
				// AddEquipChooseItem sets.
				equip.type = EquipChooseItemType.EquipChooseItemType_equipChange;
			}

			tabObject.GetComponent<UIGrid>().Reposition();
		});
	}
}
