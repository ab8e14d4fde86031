/*
 * Base row for a shop entry. UpdateInfo caches the price, currency, discount and item config from
 * the entry, then fills the icon box and labels. Subclasses set _shopType and then call
 * UpdateInfo. On a BuyBtn click, OnBtnClick checks the player's balance for the cached currency
 * and sends the one-based position with that shop type.
 */
using Assets.Scripts.R2Core;
using OBRANOR.Config;
using UnityEngine;

public class ShopItem : MonoBehaviour
{
    protected Transform _Root;

    protected short _id;
    /// <summary>
    /// Zero-based position on the shelf; the purchase request sends it plus one.
    /// </summary>
    protected short _index;
    protected ShopLogic.MoneyType _costType;
    /// <summary>
    /// The price as received, not reduced by _discount. OnBtnClick compares balances against it.
    /// </summary>
    protected int _cost;
    protected short _discount;
    protected R2CfgItem _itemInfo;

    /// <summary>
    /// Subclasses set this before base.UpdateInfo, which hands it to the icon box.
    /// </summary>
    public ShopType _shopType = ShopType.Common;
    protected GameObject _btnObj;

    public void Awake()
    {
        _Root = this.transform;
        _btnObj = _Root.Find("BuyBtn").gameObject;
        UIEventListener.Get(_btnObj).onClick = OnBtnClick;
    }

    public virtual void UpdateInfo(LanveTo.INFO_SHOP_ITEM shopItem, short index)
    {
        _id = shopItem.itemId;
        _index = index;
        _costType = (ShopLogic.MoneyType)shopItem.moneyType;
        _cost = shopItem.money;
        _discount = shopItem.off;

        // A missing config skips the name and price labels, but the icon box, currency icon and
        // VIP mark are still set.
        _itemInfo = R2ConfigBase<int, R2CfgItem>.dataMap.Get(_id);

        // The icon box always gets true here, so its button stays active and opens the detail
        // window.
        ShopIconItem iconBox = _Root.FindChild("ShopIconItem").GetComponent<ShopIconItem>();
        if (iconBox != null)
        {
            iconBox.UpdateInfo(shopItem, index,_shopType, true);
        }

        if (_itemInfo != null)
        {
            // 名字
            U3DUtils.ChangeLabelTex(_Root, "NameLab", LanguageRead.TextById(_itemInfo.lanNameID));
            // 出售费用
            U3DUtils.ChangeLabelTex(_Root, "CoinNumLab", "X" + _cost);
        }

        string costIcon = string.Empty;
        // Honor maps to gold_4, which ArenaShopItem replaces after this call returns.
        switch (_costType)
        {
            case ShopLogic.MoneyType.ID_HONOR:
                costIcon = "gold_4";
                break;
            case ShopLogic.MoneyType.ID_DIAMOND:
                costIcon = "gold_2";
                break;
            case ShopLogic.MoneyType.ID_GOLD:
                costIcon = "Gold_s";
                break;
            case ShopLogic.MoneyType.ID_GUILDGOLD:
                costIcon = "gold_6";
                break;
        }
        // vip开启
        if (shopItem.vip == 1)
        {
            U3DUtils.SetActive(_Root, "VIP", true);
        }
        else
        {
            U3DUtils.SetActive(_Root, "VIP", false);
        }
        // 买货币图标
        U3DUtils.ChangeSprite(_Root, "CoinTypeIcon", costIcon);
    }

    public virtual void OnBtnClick(GameObject obj)
    {
        // _costType is read as a ConsumeType by number. Currencies with no case below skip the
        // balance check and go straight to the request.
        switch ((ConsumeType)_costType)
        {
            case ConsumeType.ID_HONOR:
                {
                    if (GameData.Instance.playerData.iHonor < _cost)
                    {
                        TipsManager.Instance.ShowTips(LanguageRead.TextById("err1010"), R2Color.red);
                        return;
                    }
                    break;
                }
            case ConsumeType.ID_DIAMOND:
                {
                    if (GameData.Instance.playerData.iDiamond < _cost)
                    {
                        TipsManager.Instance.ShowTips(LanguageRead.TextById("err1004"), R2Color.red);
                        return;
                    }
                    break;
                }
            case ConsumeType.ID_GOLD:
                {
                    if (GameData.Instance.playerData.iGold < _cost)
                    {
                        TipsManager.Instance.ShowTips(LanguageRead.TextById("err1003"), R2Color.red);
                        return;
                    }
                    break;
                }
        }
        // For example, an _index of 2 is sent as 3. The balance check above is the only check
        // before sending.
        ShopLogic.Instance.SendBuyItem(_index + 1,_shopType);
    }
}
