/*
 * Shows a shop entry as Honor, then replaces the currency icon that the shared ShopItem setup has
 * just set for honor prices.
 */
using UnityEngine;
using Assets.Scripts.R2Core;

public class ArenaShopItem : ShopItem
{
    public override void UpdateInfo(LanveTo.INFO_SHOP_ITEM shopItem, short index)
    {
        _shopType = ShopType.Honor;
        base.UpdateInfo(shopItem, index);
        U3DUtils.ChangeSprite(_Root, "CoinTypeIcon", "gold_3");
    }

    public override void OnBtnClick(GameObject obj) 
    {
        base.OnBtnClick(obj);
    }
}
