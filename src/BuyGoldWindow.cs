/*
 * Shows the first entry of the Common shop as a gold purchase and buys it. Each enable redraws the
 * labels from that entry and caches its price. The Buy button re-reads the entry for its remaining
 * count and asks for confirmation when the cached price is above zero. It then checks diamonds and
 * sends a request for position 1. Close removes the window.
 */
using Assets.Scripts.R2Core;
using System.Collections.Generic;
using UnityEngine;


public class BuyGoldWindow : WindowBase
{
    private Transform _Root;
    /// <summary>
    /// Price cached by the last UpdateInfo. The Buy handler and its confirm callback read this
    /// value, not shelf[0].money.
    /// </summary>
    private int _cost;

    void Awake()
    {
        _Root = this.transform;
    }

    void OnEnable()
    {
        // Redraws on every enable, so reopening the window picks up counts that changed since it
        // was last shown.
        UpdateInfo();
    }

    void OnDisable()
    {

    }

    public override void doDestroy()
    {
        base.doDestroy();
    }

    public void UpdateInfo()
    {
        List<LanveTo.INFO_SHOP_ITEM> shelf = GameData.Instance.shopData.GetItemsByType(ShopType.Common);
        // With an empty Common shelf nothing is redrawn, and _cost keeps its previous value.
        if (shelf.Count <= 0)
        {
            return;
        }
        LanveTo.INFO_SHOP_ITEM shopItem = shelf[0];
        // 固定死
        U3DUtils.ChangeLabelTex(_Root, "GetGold", LanguageRead.TextById("shop1011"));
        U3DUtils.ChangeLabelTex(_Root, "GetGem", LanguageRead.TextById("shop1012"));
        
        U3DUtils.ChangeLabelTex(_Root, "GoldValue", shopItem.num.ToString());
        U3DUtils.ChangeLabelTex(_Root, "GemValue", shopItem.money.ToString());
        if (shopItem.money == 0)
        {
            // The argument works out to buyTimes - 100, so a buyTimes of 101 shows 1.
            U3DUtils.ChangeLabelTex(_Root, "Tips", LanguageRead.TextById("shop1013", 2 - (102 - shopItem.buyTimes)));
        }
        else
        {
            U3DUtils.ChangeLabelTex(_Root, "Tips", LanguageRead.TextById("shop1006", shopItem.buyTimes));
        }
        // This runs after the branch above, so when no purchases are left the shop1006 text
        // replaces whichever tip was just set.
        if (shopItem.buyTimes <= 0)
        {
            U3DUtils.ChangeLabelTex(_Root, "Tips", LanguageRead.TextById("shop1006", shopItem.buyTimes));
        }
        _cost = shopItem.money;
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "Buy":
                {
                    List<LanveTo.INFO_SHOP_ITEM> shelf = GameData.Instance.shopData.GetItemsByType(ShopType.Common);
                    if (shelf.Count <= 0)
                    {
                        return;
                    }
                    LanveTo.INFO_SHOP_ITEM shopItem = shelf[0];
                    // Reads buyTimes fresh from shelf[0] instead of relying on what UpdateInfo
                    // showed.
                    if (shopItem.buyTimes <= 0)    // 次数不够
                    {
                        TipsManager.Instance.ShowTips(LanguageRead.TextById("err2803"), R2Color.red);
                        return;
                    }
                    if (_cost > 0)
                    {
                        string title = LanguageRead.TextById("shop1014");       // 是否购买金币
                        string content = LanguageRead.TextById("shop1015");      // 小额购买
                        MsgBoxMgr.Instance.ShowIconBox(title, content,
                            (ok) =>
                            {
                                if (ok)
                                {
                                    // Checked when the player confirms, so the balance at that
                                    // moment is the one that counts.
                                    if (GameData.Instance.playerData.iDiamond < _cost)
                                    {
                                        TipsManager.Instance.ShowTips(LanguageRead.TextById("err1004"), R2Color.red);
                                    }
                                    else
                                    {
                                        // 1 is the one-based position of shelf[0], matching the
                                        // index + 1 that ShopItem sends.
                                        ShopLogic.Instance.SendBuyItem(1, ShopType.Common);
                                    }
                                }
                            }, "gold_2", "X" + _cost);
                    }
                    else
                    {
                        ShopLogic.Instance.SendBuyItem(1, ShopType.Common);
                    }
                    break;
                }
            case "Close":
                {
                    UIManager.Instance.removeWindow(this);
                    break;
                }
            default:
                break;
        }
    }
}
