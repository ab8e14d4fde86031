/*
 * Shows the common shop. Awake requests shop setup from the server and finds the grid. While
 * registered, player-data updates redraw the top labels: gold, diamonds, level and VIP.
 * UpdateItems writes the luck text and loads the item prefab. CreateItems then puts shop entries
 * from index 1 onward into slots, creating new slots when needed and hiding leftovers, so entry 0
 * is not shown. The handler is registered on each enable and removed in doDestroy.
 */
using UnityEngine;
using Assets.Scripts.R2Core;
using System.Collections.Generic;
public class WorldShopWindow : WindowBase {
	private Transform _Root;
	private UIGrid _Grid;
	private string _ArenaItemPath = "Prefabs/Arena/ArenaShopItem.prefab";
	/// <summary>
	/// Slots are kept as GameObjects; slot k shows shop entry k+1.
	/// </summary>
	private List<GameObject> _itemObjs =  new List<GameObject>();

	void Awake()
	{
		_Root = transform;
		// Sent each time the window is created, before the grid lookup.
		ShopLogic.Instance.SendInitShop(ShopType.Common);
		
		GameObject  _GridObj = _Root.Find("ScrollView/Grid").gameObject;
		if(_GridObj !=null)
		{
			_Grid = _GridObj.GetComponent<UIGrid>();
		}
		
	}
	void OnEnable()
	{
		EventManager.Instance.RegisterEvent(EventManager.EventType.UpdatePlayerBaseData,UpdateTopInfo);
		UpdateTopInfo();

	}
	void OnDisable()
	{
		
	}

	public override void doDestroy ()
	{
		base.doDestroy ();
		EventManager.Instance.UnRegisterEvent(EventManager.EventType.UpdatePlayerBaseData,UpdateTopInfo);
	}
	public override void buttonEventBase (GameObject go)
	{
		base.buttonEventBase (go);
		switch (go.name) 
		{
		case "RefreshBtn":
			int cost = GameData.Instance.shopData.GetRefreshCost(ShopType.Common);
			string title = LanguageRead.TextById("shop1010");
			string tips = LanguageRead.TextById("shop1009");
			MsgBoxMgr.Instance.ShowIconBox(title,tips,(ok)=>{
				if(ok)
				{
					ShopLogic.Instance.SendRefreshShop(ShopType.Common);
				}
			},"gold_2","X"+cost,false,BoxStyle.simple);
			break;
		case "BuyBtn":
			UIManager.Instance.openDialogWindow<BuyGoldWindow>();
			break;
		}
	}
	void UpdateTopInfo(params object[] par)
	{
		U3DUtils.ChangeLabelTex(_Root,"TopLabels/LuckTips",LanguageRead.TextById("shop1001"));
		U3DUtils.ChangeLabelTex(_Root,"TopLabels/LuckTips1",LanguageRead.TextById("shop1002"));
		U3DUtils.ChangeLabelTex(_Root,"CoinValue",GameData.Instance.playerData.iGold.ToString());
		U3DUtils.ChangeLabelTex(_Root,"GemValue",GameData.Instance.playerData.iDiamond.ToString());
		U3DUtils.ChangeLabelTex(_Root,"LVValue",GameData.Instance.playerData.iLv.ToString());
		
		int vipLv = GameData.Instance.playerData.iVipLv;
		// The VIP label and value are shown only for VIP level above 0; at 0 both are hidden.
		if(vipLv > 0)
		{
			U3DUtils.SetActive(_Root,"TopLabels/VIP",true);
			U3DUtils.ChangeLabelTex(_Root,"VipValue",vipLv.ToString());
		}
		else
		{
			U3DUtils.SetActive(_Root,"TopLabels/VIP",false);
			U3DUtils.SetActive(_Root,"VipValue",false);
		}
		
		
		
	}
	int GetCurActivItems()
	{
		int _itemsCout = 0;
		for(int i = 0;i< _itemObjs.Count;i++)
		{
			var obj = _itemObjs[i];
			if(obj.active) {
				_itemsCout += 1;
			}
		}
		return _itemsCout;
	}
	void CreateItems(GameObject obj)
	{
		List<LanveTo.INFO_SHOP_ITEM> fullInfo = GameData.Instance.shopData.GetItemsByType(ShopType.Common);

		// lastIndex is Count-1 when Count is above 1, otherwise 0; it matches the number of shown
		// entries, since entry 0 is skipped. With 5 entries, lastIndex is 4 and slots 0 to 3 are
		// used.
		int lastIndex = 0;
		if(fullInfo.Count > 1)
		{
			lastIndex = fullInfo.Count - 1;
		}
		int curActiveItem = GetCurActivItems();
		// When more slots are active than needed, slots from the end down to lastIndex are hidden.
		// With 6 slots and lastIndex 4, slots 5 and 4 are hidden; lower slots are switched back on
		// below.
		if(curActiveItem > lastIndex && _itemObjs.Count - 1 >= 0)
		{
			for(int i =_itemObjs.Count - 1;i>= lastIndex;i--)
			{
				GameObject go = _itemObjs[i];
				if(go != null)
				{
					go.SetActive(false);
				}
			}
		}

		// Entry i uses slot i-1. With 3 slots, entries 1 to 3 reuse slots 0 to 2, and entry 4
		// creates a slot appended as index 3.
		for(short i =1;i<fullInfo.Count;i++)
		{
			var iteminfo = fullInfo[i];

			if(i > _itemObjs.Count)
			{
				
				GameObject item = (GameObject)GameObject.Instantiate(obj);
				item.transform.parent = _Grid.transform;
				item.transform.localScale = Vector3.one;
				item.name = i.ToString();
				ShopItem si = null;
				
				si = item.AddComponent<CommonShopItem>();
				si.UpdateInfo(iteminfo,i);
				item.SetActive(true);
				_itemObjs.Add(item);
			}
			else
			{
				
				 GameObject item = _itemObjs[i-1];
				
				if(item!= null)
				{
					ShopItem si = null;
					 item.SetActive(true);
					// Reused slots must carry CommonShopItem, which every slot created above has.
					si = item.GetComponent<CommonShopItem>();
					
					si.UpdateInfo(iteminfo,i);
				}

			}
		}
		_Grid.Reposition();
		
	}
	public void UpdateItems()
	{
		// The luck value is formatted as a percent into the shop1001 text.
		U3DUtils.ChangeLabelTex(_Root,"LuckValue",LanguageRead.TextById("shop1001",GameData.Instance.shopData.luckValue+"%"));


		// The prefab is requested on every call; CreateItems only instantiates it when more slots
		// are needed.
		AssetCacheMgr.Instance.LoadResource<GameObject>(_ArenaItemPath,CreateItems);
		 return;
	}

}
