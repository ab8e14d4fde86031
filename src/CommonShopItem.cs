/*
 * Tags a shop entry as Common before the shared ShopItem setup, which passes the type to its icon
 * box and purchase.
 */
using UnityEngine;

public class CommonShopItem : ShopItem
{
    public override void UpdateInfo(LanveTo.INFO_SHOP_ITEM shopItem, short index)
    {
        _shopType = ShopType.Common;
        base.UpdateInfo(shopItem, index);
    }

    public override void OnBtnClick(GameObject obj) 
    {
        base.OnBtnClick(obj);
    }
}
