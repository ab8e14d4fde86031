/*
 * Draws one equipment slot of the bag from the equip bag data keyed by iPackUId: icon, quality
 * frame, level, strengthen level, lock mark and up to four gem sockets. bPackSign decides between
 * a filled and an empty slot. Start renders once, so the properties must be set before Start, or
 * ShowUI must be run again after they change.
 */
using UnityEngine;

public class PackEquipItem : MonoBehaviour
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
    public PackEquipItem()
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
        UISprite itemKuang = itemCoverObject.transform.FindChild("Kuang").gameObject.GetComponent<UISprite>();
        UISprite itemLvBg = itemCoverObject.transform.FindChild("LvBg").gameObject.GetComponent<UISprite>();
        UILabel itemEquipLv = itemCoverObject.transform.FindChild("EquipLv").gameObject.GetComponent<UILabel>();
        UILabel itemStrenthLv = itemCoverObject.transform.FindChild("StrenthLv").gameObject.GetComponent<UILabel>();
        GameObject itemLocked = itemCoverObject.transform.FindChild("Locked").gameObject;

        if (bPackSign)
        {
            itemCoverObject.SetActive(true);
            EquipBagData itemData = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[iPackUId];
            sprite.spriteName = "Icon_110";
            itemIcon.spriteName = itemData.strIcon;
            itemIconButton.normalSprite = itemData.strIcon;
            // iQuality is 1-based; for example, quality 2 picks index 1 of the quality picture
            // names.
            itemKuang.spriteName = Singleton<GameData>.Instance.itemQualityPicNames[itemData.iQuality - 1];
            itemEquipLv.text = "LV." + itemData.iLv;
            itemStrenthLv.text = "+" + itemData.iStrenLv;
            // Only an iLocked value of 1 shows the lock mark; any other value hides it.
            itemLocked.SetActive(itemData.iLocked == 1 ? true : false);

            // Gem slots are numbered 1 to 4. Slot i is visible when the item has at least i
            // sockets, and its inner sprite is shown only for a non-zero gem id. For example, gems
            // [0, 7] shows Gem1 empty, shows Gem2 with gemIconNames[1], and hides Gem3 and Gem4.
            for (int i = 1; i <=4; i++)
            {
                UISprite temp = this.transform.FindChild("Cover/Gems/Gem"+i).GetComponent<UISprite>();
                if (temp != null)
                {
                    if (i <= itemData.gems.Count)
                    {
                        temp.gameObject.SetActive(true);
                        UISprite tempChild = this.transform.FindChild("Cover/Gems/Gem" + i+"/Sprite").gameObject.GetComponent<UISprite>();
                        if (itemData.gems[i - 1] != 0)
                        {
                            tempChild.spriteName = itemData.gemIconNames[i - 1];
                            tempChild.gameObject.SetActive(true);
                        }
                        else
                        {
                            tempChild.gameObject.SetActive(false);
                        }                        
                    }
                    else
                    {
                        temp.gameObject.SetActive(false);
                    }

                }
            }
            
            NewEquipDetail equ = itemIcon.GetComponent<NewEquipDetail>();
            if (null != equ)
            {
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
