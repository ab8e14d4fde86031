/*
 * Draws one consumable slot of the bag. When bPackSign is set, the slot shows the item's icon and
 * count from the consume bag data keyed by iPackUId; otherwise it shows an empty slot background.
 * Start calls ShowUI once, so both properties must be set before then, or ShowUI must be called
 * again after they change.
 */
using UnityEngine;

public class PackConsumeItem : MonoBehaviour
{


    public int iPackUId
    {
        get;
        set;
    }
    public PackType eGoodsType
    {
        get;
        set;
    }

    public bool bPackSign
    {
        get;
        set;
    }

    public PackConsumeItem()
    { }

    // Use this for initialization
    void Awake()
    { }

    // Use this for initialization
    void Start()
    {
        ShowUI();
    }

    public void ShowUI()
    {
        UISprite sprite = this.transform.FindChild("Bg").gameObject.GetComponent<UISprite>();
        GameObject itemCoverObject = this.transform.FindChild("Cover").gameObject;
        UISprite itemIcon = itemCoverObject.transform.FindChild("IconBtn").gameObject.GetComponent<UISprite>();
        UIButton itemIconButton = itemCoverObject.transform.FindChild("IconBtn").gameObject.GetComponent<UIButton>();
        UILabel itemNum = itemCoverObject.transform.FindChild("Num").gameObject.GetComponent<UILabel>();

        // bPackSign marks an occupied slot; the Cover child with the icon, button and count is
        // shown only then.
        if (bPackSign)
        {
            itemCoverObject.SetActive(true);
            ConsumeItemBagData itemData = Singleton<GameData>.Instance.consumeItemBagListData.m_consumeItemBagListData[iPackUId];
            sprite.spriteName = "Icon_110";
            itemIcon.spriteName = itemData.strIcon;
            itemIconButton.normalSprite = itemData.strIcon;
            itemNum.GetComponent<UILabel>().text = "X" + itemData.iNum;
            
            NewEquipDetail equ = itemIcon.GetComponent<NewEquipDetail>();
            if(null != equ)
            {
                // Passes the bag key to a NewEquipDetail on the icon, when one is attached, so
                // that component holds the same entry as this slot.
                equ.iEquipmentUId = iPackUId;
            }
        }
        else
        {
            itemCoverObject.SetActive(false);
            sprite.spriteName = "Icon_Empty_Icon";
        }

    }

    
}
