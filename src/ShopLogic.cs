/*
 * Drives the shop: loads two icon atlases at construction, sends fetch, refresh and buy requests,
 * and applies the server's shop refresh replies to GameData. Replies and the pack atlas callback
 * both redraw whichever shop windows UIManager returns at that moment. The atlas fields stay null
 * until their load callbacks run, so code reading them earlier must cope with null.
 */
using System;
using LanveTo;
using LitJson;
using UnityEngine;
using OBRANOR;
using ProtoBuf;

public class ShopLogic : Singleton<ShopLogic> {

	public UIAtlas _equipIcons;
	public UIAtlas _packageIcons;
	private string _equipIconPath = "Textures/EquipIcon/EquipIcon.prefab";
	private string _packIconPath = "Textures/PackIcon/PackIcon.prefab";

	//# 商店货币类型枚举
	public enum MoneyType
	{
		/// <summary>
		/// Numbering starts at 1, so ID_SKILL_EXPR is 9.
		/// </summary>
		ID_GOLD = 1,       //金币
		ID_DIAMOND,        //钻石
		ID_HONOR,          //功勋
		ID_MELT,           //熔炼
		ID_PRESTIGE,       //声望
		ID_GUILDGOLD,      //公会
		ID_EXPR,           //经验
		ID_VIP_EXPR,       //vip经验
		ID_SKILL_EXPR,     //技能经验
	}

	#region 数据接收处理---------------
	public ShopLogic()
	{

		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4078, RefreshShop);
        // Both atlas loads start in the constructor; their results are stored only by the two
        // Loaded callbacks below.
        Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>(_equipIconPath, LoadedEquipAltasRes);//读取equip图集
        Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>(_packIconPath, LoadedPackAltasRes);
	}


	public void LoadedEquipAltasRes(GameObject obj)
	{
		_equipIcons = obj.GetComponent<UIAtlas>();
	}
	
	public void LoadedPackAltasRes(GameObject obj)
	{
		// Only the pack atlas callback redraws ShopWindow; the equip atlas callback does not.
		_packageIcons = obj.GetComponent<UIAtlas>();
		ShopWindow window = Singleton<UIManager>.Instance.getWindow<ShopWindow>();
		if (window != null)
			window.UpdateItems();
	}
	#endregion

	#region 发送网络消息-------------
	public void SendInitShop(ShopType type)
	{
		C2W_SHOP_GET msg = new C2W_SHOP_GET();
		// Convert.ToByte throws OverflowException if the ShopType value is outside 0 to 255.
		msg.ShopType = Convert.ToByte(type);
		Network.Instance.GetMsgSender().Send(msg);
		Debug.Log("----------------   send C2W_SHOP_GET  ---------------");			  
	}

	public void SendRefreshShop(ShopType type)
	{
		C2W_SHOP_REFRESH msg = new C2W_SHOP_REFRESH();
		msg.ShopType = Convert.ToByte(type);
		Network.Instance.GetMsgSender().Send(msg);
		Debug.Log("----------------   send C2W_SHOP_REFRESH  ---------------");			  
	}

	public void SendBuyItem(int index, ShopType type)
	{
		C2W_SHOP_BUY msg = new C2W_SHOP_BUY();
		msg.ShopType = Convert.ToByte(type);
		// The slot index must lie in 0 to 255, or Convert.ToByte throws OverflowException before
		// anything is sent.
		msg.index = Convert.ToByte(index);
		Debug.Log("----------------   send C2W_HONOR_SHOP_BUY:" + msg.index + "  ---------------");
		Network.Instance.GetMsgSender().Send(msg);
	}
	#endregion

	#region 接收服务器消息-----------
	/// <summary>
	/// Shop data is updated first so the windows read the new items; each window is redrawn only if
	/// getWindow returns one.
	/// </summary>
	public void RefreshShop(ByteArray bytes)
	{
		W2C_SHOP_REFRESH msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_SHOP_REFRESH>(bytes);
		Debug.Log("******************************    RefreshShop resuilt " + msg.items.Count + "**************************************");
		Debug.Log("******************************    RefreshShop money " + msg.money + "**************************************");
		Singleton<GameData>.Instance.shopData.UpdateShopItems(msg);
		ShopWindow window = Singleton<UIManager>.Instance.getWindow<ShopWindow>();
		if (window != null)
			window.UpdateItems();

		WorldShopWindow worldShop = Singleton<UIManager>.Instance.getWindow<WorldShopWindow>();
		if (worldShop != null)
			worldShop.UpdateItems();

		BuyGoldWindow buyGoldWindow = Singleton<UIManager>.Instance.getWindow<BuyGoldWindow>();
		if (buyGoldWindow != null)
			buyGoldWindow.UpdateInfo();
	}
	#endregion
}
