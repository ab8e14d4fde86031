/*
 * Draws a shop entry's icon cell and opens the detail window on click. UpdateInfo looks up the
 * item config by itemId and picks the equipment or package atlas by item type. It then sets the
 * level or count, the quality frame and the discount badge. The click handler passes the stored
 * entry, config, position and shop type to ShopDetailWindow.
 */
using UnityEngine;
using Assets.Scripts.R2Core;

public class ShopIconItem : MonoBehaviour 
{
    private Transform _Root;
    private GameObject _btnObj;
    public ShopType _shopType = ShopType.Common;

    protected OBRANOR.Config.R2CfgItem _itemInfo;
    private LanveTo.INFO_SHOP_ITEM _shopItem;
    private short index;

    public void Awake()
    {
        _Root = this.transform;
        _btnObj = _Root.Find("IconBtn").gameObject;
        // Awake installs the click handler, so a later UpdateInfo with isCanClick false has a
        // handler to remove.
        UIEventListener.Get(_btnObj).onClick = OnBtnClick;
    }

    public virtual void UpdateInfo(LanveTo.INFO_SHOP_ITEM shopItem, short indexNum, ShopType shopType = ShopType.Common, bool isCanClick = false)
    {
        _shopItem = shopItem;
        index = indexNum;
        short itemId = shopItem.itemId;
        _itemInfo = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get(itemId);
        _shopType = shopType;
        if (isCanClick)
        {
            U3DUtils.SetActive(_Root, "IconBtn", true);
        }
        else
        {
            // Removing it leaves the button with no handler. Passing true later only activates
            // IconBtn and does not add the handler back.
            UIEventListener.Get(_btnObj).onClick -= OnBtnClick;
        }
        // A missing config leaves the icon, labels, frame and badge untouched.
        if (_itemInfo == null)
        {
            return;
        }
        if (_itemInfo.typeID == 1)
        {
            if (ShopLogic.Instance._equipIcons != null)
            {
                U3DUtils.ChangeSpriteAtls(_Root, "IconFrame/Icon", ShopLogic.Instance._equipIcons, _itemInfo.icon);
            }
            U3DUtils.ChangeLabelTex(_Root, "NumValue", "lv." + _itemInfo.lv);
        }
        else
        {
            if (ShopLogic.Instance._packageIcons != null)
            {
                U3DUtils.ChangeSpriteAtls(_Root, "IconFrame/Icon", ShopLogic.Instance._packageIcons, _itemInfo.icon);
            }
            U3DUtils.ChangeLabelTex(_Root, "NumValue", "X" + shopItem.num);
        }
        
        // Quality 1 or below leaves the frame sprite as it was. Qualities above 5 get B_Kuang_Bai.
        if (_itemInfo.quality > 1)
        {
            string icon = "B_Kuang_Bai";
            switch (_itemInfo.quality)
            {
                case 2:
                    icon = "B_Kuang_Lv";
                    break;
                case 3:
                    icon = "B_Kuang_Lan";
                    break;
                case 4:
                    icon = "B_Kuang_Zi";
                    break;
                case 5:
                    icon = "B_Kuang_Cheng";
                    break;
            }
            U3DUtils.ChangeSprite(_Root, "IconFrame/quality", icon);
        }
        // The badge shows 100 - off, e.g. an off of 80 shows 20% off. An off of 100 or more hides
        // the badge.
        if (shopItem.off < 100)
        {
            U3DUtils.SetActive(_Root, "OffIcon", true);
            U3DUtils.ChangeLabelTex(_Root, "OffIcon/Label", (100 - shopItem.off) + "% off");
        }
        else
        {
            U3DUtils.SetActive(_Root, "OffIcon", false);
        }
    }

    public virtual void OnBtnClick(GameObject obj)
    {
        UIManager.Instance.openWindow<ShopDetailWindow>((c) =>
        {
            c.UpdateInfo(_shopItem, _itemInfo, index, _shopType);
        });
    }
}
