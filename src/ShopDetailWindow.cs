/*
 * Shows one shop entry in detail and buys it. UpdateInfo stores the entry, its position and its
 * shop type. It then fills the name, price, icon box, currency icon and VIP mark, plus either an
 * attribute line or a description from the item config. The buy button checks the player's balance
 * for the entry's currency, sends a request for the one-based position and closes the window.
 */
using Assets.Scripts.R2Core;
using UnityEngine;


public class ShopDetailWindow : WindowBase
{
    private Transform _Root;

    private LanveTo.INFO_SHOP_ITEM _shopItem;
    private ShopType _shopType = ShopType.Common;
    /// <summary>
    /// Zero-based position; the buy request sends it plus one.
    /// </summary>
    private short _indexNum = -1;

    void Awake()
    {
        _Root = this.transform;
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    public override void doDestroy()
    {
        base.doDestroy();
    }

    public void UpdateInfo(LanveTo.INFO_SHOP_ITEM shopItem, OBRANOR.Config.R2CfgItem itemInfo, short indexNum, ShopType shopType)
    {
        // Stored for the buy button, which reads the price, currency and position from these
        // fields.
        _shopItem = shopItem;
        _indexNum = indexNum;
        _shopType = shopType;
        // itemInfo is checked here and again before the attribute branch.
        if (itemInfo != null)
        {
            // 名字
            U3DUtils.ChangeLabelTex(_Root, "NameLab", LanguageRead.TextById(itemInfo.lanNameID));
            // 费用
            U3DUtils.ChangeLabelTex(_Root, "CoinNumLab", shopItem.money.ToString());
        }
        // icon
        ShopIconItem iconBox = _Root.FindChild("ShopIconItem").GetComponent<ShopIconItem>();
        // Passes true, so the icon box keeps its click handler and activates IconBtn.
        if (iconBox != null)
        {
            iconBox.UpdateInfo(shopItem, indexNum, _shopType, true);
        }
        // 类型icon
        string costIcon = string.Empty;
        // Honor uses gold_3 here, rather than the gold_4 that ShopItem shows.
        ShopLogic.MoneyType moneyType = (ShopLogic.MoneyType)shopItem.moneyType;
        switch (moneyType)
        {
            case ShopLogic.MoneyType.ID_HONOR:
                costIcon = "gold_3";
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
        U3DUtils.ChangeSprite(_Root, "TypeIcon", costIcon);

        if (itemInfo == null)
        {
            return;
        }
        // 道具
        if (itemInfo.typeID == 1)
        {
            // Only items of type 1 get an attribute line. All other items show their description
            // and hide AttrNum.
            string attrName = string.Empty;
            string strAttrVal = string.Empty;
            // 固定值
            if (itemInfo.mainAttrID2 > 0)
            {
                // A positive mainAttrID2 shows Basic_209 with a range built from both values, e.g.
                // 10 and 20 give [10-20].
                attrName = LanguageRead.TextById("Basic_209");
                strAttrVal = "[" + itemInfo.mainAttrVal1 + "-" + itemInfo.mainAttrVal2 + "]";
            }
            else
            {
                // Otherwise the name comes from the attribute dictionary keyed by mainAttrID1,
                // followed by mainAttrVal1 alone.
                var dicAttrs = GameData.Instance.attrDictionary;
                attrName = LanguageRead.TextById(dicAttrs[itemInfo.mainAttrID1].strAttrName);
                strAttrVal = itemInfo.mainAttrVal1.ToString();
            }
            U3DUtils.ChangeLabelTex(_Root, "Details", attrName + strAttrVal);
            // Qualities 2 to 5 get their own color, and any other quality keeps white. The same
            // color is applied to both Details and AttrNum.
            Color labelColor = Color.white;
            switch (itemInfo.quality)
            {
                case 2:
                    labelColor = new Color(0.07450981f, 0.44313726f, 0.05882353f);
                    break;
                case 3:
                    labelColor = new Color(0.2f, 0.30980393f, 0.5294118f);
                    break;
                case 4:
                    labelColor = new Color(0.40392157f, 0.05490196f, 2.8705883f);
                    break;
                case 5:
                    labelColor = new Color(0.68235296f, 0.27058825f, 0.007843138f);
                    break;
            }
            U3DUtils.ChangeLabelColor(_Root, "Details", labelColor);
            
            // The number passed is quality - 1, e.g. quality 3 shows 2.
            U3DUtils.ChangeLabelTex(_Root, "AttrNum", LanguageRead.TextById("shop1018", (itemInfo.quality - 1).ToString()));
            U3DUtils.ChangeLabelColor(_Root, "AttrNum", labelColor);
        }
        // 其它描述
        else
        {
            U3DUtils.SetActive(_Root, "AttrNum", false);
            U3DUtils.ChangeLabelTex(_Root, "Details", LanguageRead.TextById(itemInfo.lanDescID));
        }
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        string goName = go.name;
        if (goName == "BuyBtn")
        {
            // The MoneyType value is read as a ConsumeType by number. Currencies without a case
            // here skip the balance check.
            switch ((ConsumeType)_shopItem.moneyType)
            {
                case ConsumeType.ID_HONOR:
                    {
                        if (GameData.Instance.playerData.iHonor < _shopItem.money)
                        {
                            TipsManager.Instance.ShowTips(LanguageRead.TextById("err1010"), R2Color.red);
                            return;
                        }
                        break;
                    }
                case ConsumeType.ID_DIAMOND:
                    {
                        if (GameData.Instance.playerData.iDiamond < _shopItem.money)
                        {
                            TipsManager.Instance.ShowTips(LanguageRead.TextById("err1004"), R2Color.red);
                            return;
                        }
                        break;
                    }
                case ConsumeType.ID_GOLD:
                    {
                        if (GameData.Instance.playerData.iGold < _shopItem.money)
                        {
                            TipsManager.Instance.ShowTips(LanguageRead.TextById("err1003"), R2Color.red);
                            return;
                        }
                        break;
                    }
                default: 
                    break;
            }
            // The stored index goes out plus one, e.g. index 0 is sent as 1. The window closes
            // right after sending.
            ShopLogic.Instance.SendBuyItem(_indexNum + 1, _shopType);
            UIManager.Instance.removeWindow(this);
        }
    }
}
