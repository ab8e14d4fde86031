/*
 * Tags a shop entry as Guild before the shared ShopItem setup, which passes that type to its icon
 * box and purchase request.
 */
using UnityEngine;
using Assets.Scripts.R2Core;

public class GuildShopItem : ShopItem
{
    public override void UpdateInfo(LanveTo.INFO_SHOP_ITEM shopItem, short index)
    {
        _shopType = ShopType.Guild;
        base.UpdateInfo(shopItem, index);
    }

    public override void OnBtnClick(GameObject obj) 
    {
        base.OnBtnClick(obj);
    }
}
