/*
 * Fills two tabbed lists of item rows: the upper from GameData's equipWareKeyList and the lower
 * from its equipScoreSortKeyList. Awake takes references to those lists, then TabAddItems sets
 * each tab's empty tip and starts both asynchronous builds. Each build clears its grid, adds one
 * EquipChooseItem per key and resets the shared scroll view. Tab1 and Tab2 refresh tips and layout
 * when a tab is selected, but ignore their first call.
 */
using UnityEngine;
using System.Collections.Generic;

public class AddEquipChooseItem : MonoBehaviour 
{
	public GameObject tips1Label;
	public GameObject tips2Label;
	
	public UIGrid tab1Object;
	public UIGrid tab2Object;
	
	private Dictionary<int, EquipBagData> equipBagList;
	/// <summary>
	/// These refer to GameData's own list objects, so counts read later in Tab1 and Tab2 reflect
	/// changes made to those lists after Awake.
	/// </summary>
	private List<int> equipBagKeyList;
	private List<int> equipOnBodygKeyList;
	
	private bool tab1First = true;//第一次等于true - 上面的Tab
	private bool tab2First = true;//第一次等于true - 下面的Tab
	
	void Awake()
	{	
		// Reset here so that each Awake starts with both first-call skips pending.
		tab1First = true;
		tab2First = true;
		
		equipBagList = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData;
		
		equipBagKeyList = Singleton<GameData>.Instance.equipScoreSortKeyList;
		
		equipOnBodygKeyList = Singleton<GameData>.Instance.equipWareKeyList;
		
		TabAddItems();
	}
	
	void Start() 
	{
		
	}
	
	void Update() 
	{
		
	}
	
	private void TabAddItems()
	{
		if(equipOnBodygKeyList.Count == 0)
		{
			tips1Label.SetActive(true);
		}
		else
		{
			tips1Label.SetActive(false);
		}
		
		if(equipBagKeyList.Count == 0)
		{
			tips2Label.SetActive(true);
		}
		else
		{
			tips2Label.SetActive(false);
		}

		// Both builds load the prefab separately and each resets the scroll view when it finishes,
		// so whichever finishes last sets the final position.
		TabAddItems1();
		TabAddItems2();
	}
	
	public void TabAddItems1()
	{
		Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>("Prefabs/EquipChooseItem.prefab", (GameObject thePrefabObject) =>
		{
			int count = equipOnBodygKeyList.Count;
			
			UIGrid gridObject = tab1Object;
			// Destroy is deferred to the end of the frame, so childCount stays constant and every
			// old row is removed.
			for (int grdChildId=0; grdChildId<gridObject.transform.childCount; grdChildId++)//删除所有孩子
			{
				GameObject gridChild = gridObject.transform.GetChild(grdChildId).gameObject;
				gridChild.name = "item_" + grdChildId;
				Destroy(gridChild);
			}
			
			for (int i=0; i<count; i++)
			{
				GameObject itemPrefab = GameObject.Instantiate(thePrefabObject) as GameObject;
				itemPrefab.transform.parent = gridObject.transform;
				itemPrefab.transform.localScale = new Vector3(1f, 1f, 1f);
				EquipChooseItem equip = itemPrefab.GetComponent<EquipChooseItem>();
				equip.iEquipId = equipOnBodygKeyList[i];
				equip.type = EquipChooseItemType.EquipChooseItemType_equipChoose;
			}

			tab1Object.GetComponent<UIGrid>().Reposition();
			// The scroll view sits on this same object and is shared by both tabs.
			UIScrollView sv = GetComponent<UIScrollView>();
			sv.ResetPosition();
		});
	}

	public void Tab1()
	{		
		if (tab1First)//如果第一次，则什么也不做，防止瞬间显示
		{
			// After this first skip, every later call runs the refresh.
			tab1First = false;
			return;
		}
		
		if(equipOnBodygKeyList.Count == 0)
		{
			tips1Label.SetActive(true);
		}
		else
		{
			tips1Label.SetActive(false);
		}
		
		tips2Label.SetActive(false);//文字提示总是落后
		
		// Only re-lays out the existing rows; it does not rebuild them from the key list.
		tab1Object.GetComponent<UIGrid>().Reposition();
		UIScrollView sv = GetComponent<UIScrollView>();
		sv.ResetPosition();
	}
	
	public void TabAddItems2()
	{
		Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>("Prefabs/EquipChooseItem.prefab", (GameObject thePrefabObject) =>
		{
			int count = equipBagKeyList.Count;
			
			UIGrid gridObject = tab2Object;
			for (int grdChildId=0; grdChildId<gridObject.transform.childCount; grdChildId++)//删除所有孩子
			{
				GameObject gridChild = gridObject.transform.GetChild(grdChildId).gameObject;
				Destroy(gridChild);
			}
			
			for (int i=0; i<count; i++)
			{
				GameObject itemPrefab = GameObject.Instantiate(thePrefabObject) as GameObject;
				itemPrefab.transform.parent = gridObject.transform;
				itemPrefab.transform.localScale = new Vector3(1f, 1f, 1f);
				EquipChooseItem equip = itemPrefab.GetComponent<EquipChooseItem>();
				equip.iEquipId = equipBagKeyList[i];
				equip.type = EquipChooseItemType.EquipChooseItemType_equipChoose;
			}
			
			tab2Object.GetComponent<UIGrid>().Reposition();
			UIScrollView sv = GetComponent<UIScrollView>();
			sv.ResetPosition();
		});
	}
	
	public void Tab2()
	{
		if (tab2First)//如果第一次，则什么也不做，防止瞬间显示
		{
			tab2First = false;
			return;
		}
		
		// Mirrors Tab1 for the lower tab and tips2Label.
		if(equipBagKeyList.Count == 0)
		{
			tips2Label.SetActive(true);
		}
		else
		{
			tips2Label.SetActive(false);
		}
		
		tips1Label.SetActive(false);//文字提示总是落后
		
		tab2Object.GetComponent<UIGrid>().Reposition();
		UIScrollView sv = GetComponent<UIScrollView>();
		sv.ResetPosition();
	}
}
