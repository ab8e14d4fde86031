/*
 * Shows the honor or guild shop. Init sets the type's title, currency icon and refresh button,
 * clears the grid and loads the item prefab asynchronously. LoadedResItem builds six slots with
 * the type's ShopItem component. It then asks the server to set the shop up or fills the slots
 * from stored shop data. UpdateItems shows one slot per item, hides the rest and updates the
 * currency label. Refresh asks for confirmation showing the cost before it sends a refresh
 * request.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.R2Core;

using LanveTo;
using System;
public class ShopWindow : WindowBase
{
	private string _ArenaItemPath = "Prefabs/Arena/ArenaShopItem.prefab";
	private Transform _Root;
	private GameObject _GridObj;
	private UIGrid _Grid;
	private List<ShopItem> _itemObjs= new List<ShopItem>();
	
	/// <summary>
	/// Honor until Init runs. LoadedResItem picks the slot component from this value, so Init must
	/// set it before the load completes.
	/// </summary>
	private ShopType _type = ShopType.Honor;
	void Awake()
	{
		_Root = transform;
		_GridObj = _Root.Find("Container").gameObject;
		_Grid = _GridObj.transform.gameObject.GetComponent<UIGrid>();
		
	}
	void OnEnable()
	{
		
	}
	void OnDisable(){
		
	}
	public override void doDestroy ()
	{
		base.doDestroy ();
	}
	public void Init(ShopType type)
	{
		_type = type;
		 string refreshIcon = "gold_3";
		// The guild shop hides the refresh button and uses the guild title; every other type uses
		// the arena title.
		if(_type == ShopType.Guild)
		{
			refreshIcon = "gold_6";
			U3DUtils.SetActive(_Root,"RefreshBtn",false);
			U3DUtils.ChangeLabelTex(_Root,"Title/Name",LanguageRead.TextById("guildshop1001"));
		}
		else
		{
			U3DUtils.ChangeLabelTex(_Root,"Title/Name",LanguageRead.TextById("Arenashop1001"));
		}
		U3DUtils.ChangeSprite(_Root,"ShopTypeIcon",refreshIcon);
		InitItems();
	}
	private void OncloseBtnClick()
	{
		UIManager.Instance.removeWindow (this);
		var wind = UIManager.Instance.getWindow<ArenaWindow>();
		if(wind!= null)
		{
			wind.ResetToggle();
		}
	}
	public override void buttonEventBase (GameObject go)
	{
		base.buttonEventBase (go);
		switch (go.name) 
		{
		case "Refresh":
		{
			string refreshIcon = "gold_3";
			if(_type == ShopType.Guild)
			{
				refreshIcon = "gold_6";
			}
			// The cost is read for the current type at click time, and the confirmation box shows
			// it as, for example, X50.
			int cost = GameData.Instance.shopData.GetRefreshCost(_type);
			string title = LanguageRead.TextById("Arenashop1001");
			string tips = LanguageRead.TextById("Arenashop1004");
			MsgBoxMgr.Instance.ShowIconBox(title,tips,(ok)=>{
				if(ok)
				{
					ShopLogic.Instance.SendRefreshShop(_type);
				}
			},refreshIcon,"X"+cost,false,BoxStyle.Normal);
			break;
		}
		case "Close":
		{
			// After closing, resets the arena window's toggle if that window is open.
			UIManager.Instance.removeWindow (this);
			var wind = UIManager.Instance.getWindow<ArenaWindow>();
			if(wind!= null)
			{
				wind.ResetToggle();
			}
			break;
		}
		}
	}
	public void LoadedResItem(GameObject obj)
	{
		for(int i =0;i<6;i++)
		{
			GameObject item = (GameObject)GameObject.Instantiate(obj);
			item.transform.parent = _GridObj.transform;
			item.transform.localScale = Vector3.one;
			item.name = i.ToString();
			ShopItem si = null;
			// Only Honor and Guild attach a ShopItem; for any other type si stays null.
			switch (_type) {
			case ShopType.Honor:
				si =item.AddComponent<ArenaShopItem>();
				break;
			case ShopType.Guild:
				si =item.AddComponent<GuildShopItem>();
				break;
			}
			item.SetActive(true);
			_itemObjs.Add(si);
		}
		_Grid.Reposition();
		// If this type's data is not set up yet, a server request is sent and the slots stay
		// unfilled here; otherwise they fill now.
		if(!GameData.Instance.shopData.IsInited(_type))
		{
			ShopLogic.Instance.SendInitShop(_type);
		}
		else
		{
			UpdateItems();
		}
	}
	public void InitItems()
	{
		
		// Removes earlier slots before the load adds six new ones.
		Utils.DestoryChilds(_GridObj);
		
		AssetCacheMgr.Instance.LoadResource<GameObject>(_ArenaItemPath,LoadedResItem);
	}
	public void UpdateItems()
	{
		List<INFO_SHOP_ITEM> fullInfo = GameData.Instance.shopData.GetItemsByType(_type);
		
		
		// Slot i shows item i with i as its short index; with 4 items, slots 4 and 5 are hidden,
		// and items beyond six have no slot.
		for(int i =0;i<_itemObjs.Count;i++)
		{
			ShopItem si = _itemObjs[i];
			if(i < fullInfo.Count)
			{
				var iteminfo = fullInfo[i];
				si.gameObject.SetActive(true);
				si.UpdateInfo(iteminfo,(short)i);
			}
			else
			{
				si.gameObject.SetActive(false);
			}
			
		}
		UpdateTopInfo();
	}
	public void UpdateTopInfo()
	{
		// Honor shows iHonor and Guild shows iGuideGold; other types leave the label unchanged.
		if(_type == ShopType.Honor)
		{
			U3DUtils.ChangeLabelTex(_Root,"ConsumablesNum",GameData.Instance.playerData.iHonor.ToString());
		}
		else if(_type == ShopType.Guild)
		{
			U3DUtils.ChangeLabelTex(_Root,"ConsumablesNum",GameData.Instance.playerData.iGuideGold.ToString());
			
		}
	}
	
}
