/*
 * Tracks three shops, indexed by ShopType value minus one. Each slot holds the item list and
 * refresh cost info from the latest W2C_SHOP_REFRESH, and the getters read by the same index.
 */
using LanveTo;
using System;
using System.Collections.Generic;

public class ShopTypeInfo
{
    public int refreshTime;
    public int costType;
    public int cost;
}
public class ShopData
{
    public Int16 luckValue;
    public List<INFO_SHOP_ITEM> shopItems = new List<INFO_SHOP_ITEM>();
    /// <summary>
    /// Capacity 3 only reserves space; the constructor adds the three slots.
    /// </summary>
    public List<List<INFO_SHOP_ITEM>> shopsList = new List<List<INFO_SHOP_ITEM>>(3);
    
    public List<ShopTypeInfo> shopInfo = new List<ShopTypeInfo>(3);

    public ShopData()
    {
        for (int i = 0; i < 3; i++)
        {
            var items = new List<INFO_SHOP_ITEM>();
            shopsList.Add(items);

            var info = new ShopTypeInfo();
            shopInfo.Add(info);
        }
    }

    public void UpdateShopItems(W2C_SHOP_REFRESH shopData)
    {
        // ShopType 1 maps to slot 0; a value outside 1 to 3 throws ArgumentOutOfRangeException.
        int key = shopData.ShopType - 1;
        shopInfo[key].refreshTime = Convert.ToInt32(shopData.refreshTimes);
        shopInfo[key].costType = Convert.ToInt32(shopData.moneyType);
        shopInfo[key].cost = Convert.ToInt32(shopData.money);     
        // Keeps the message's list itself, not a copy.
        shopsList[key] = shopData.items;     
        // One luck value is shared by all shops and follows whichever shop refreshed last.
        luckValue = shopData.luck;

    }

    public List<INFO_SHOP_ITEM> GetItemsByType(ShopType type)
    {
        int key = (int)type - 1;
        List<INFO_SHOP_ITEM> items = shopsList[key];
        return items;
    }

    public bool IsInited(ShopType type)
    {
        int key = (int)type - 1;
        List<INFO_SHOP_ITEM> items = shopsList[key];
        // False until a refresh arrives, since the constructor adds empty lists.
        if (items != null && items.Count > 0)
        {
            return true;
        }
        return false;
    }

    public int GetRefreshCost(ShopType type)
    {
        int key = (int)type - 1;
        ShopTypeInfo info = shopInfo[key];
        return info.cost;
    }
}
