/*
 * Shows the item that a viewed friend has equipped in one body slot: icon, quality frame, level,
 * strengthen level and up to four gem sockets. It redraws whenever the friend-info update event
 * fires, and clicking opens the shared detail window in its friend view.
 */
using UnityEngine;
using R2;

public class NewFriendEquipDetail : MonoBehaviour
{
    public ItemBodyPartType partType;

    void Start()
    {
    }

    /// <summary>
    /// The handler is registered only while enabled. OnDisable and OnDestroy both remove it, so a
    /// disabled slot does not redraw.
    /// </summary>
    void OnEnable()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateFriendInfo, UpdateInfoUIHandel);
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateFriendInfo, UpdateInfoUIHandel);
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateFriendInfo, UpdateInfoUIHandel);
    }

    /// <summary>
    /// The event arguments are ignored. Every update redraws from the friend data held in GameData.
    /// </summary>
    void UpdateInfoUIHandel(params object[] par)
    {
        ShowUI();
    }

    void OnClick()
    {
        // Clicking a slot where the friend has nothing equipped does nothing.
        EquipBagData equipBg = Singleton<GameData>.Instance.friendData.FindEquipData((int)partType);
        if (equipBg == null)
            return;
        // The body part is passed as an int so the detail window can look up the same friend item.
        Singleton<UIManager>.Instance.openDialogWindow<EquipDetailWindow>(delegate(EquipDetailWindow c) { c.ShowOtherUI((int)partType); });
    }

    public void ShowUI()
    {
        // A null result means the slot is empty, and the whole display is hidden below.
        EquipBagData data = Singleton<GameData>.Instance.friendData.FindEquipData((int)partType);

        UISprite itemIcon = this.transform.FindChild("Icon").gameObject.GetComponent<UISprite>();
        UISprite itemQobj = this.transform.FindChild("Kuang").gameObject.GetComponent<UISprite>();
        UILabel equipLvLabel = this.transform.FindChild("EquipLv").gameObject.GetComponent<UILabel>();
        UILabel equipStrenthLvLabel = this.transform.FindChild("StrenthLv").gameObject.GetComponent<UILabel>();

        // These four socket lookups are used only in the empty branch. The filled branch finds
        // each socket again by number.
        UISprite gem1 = this.transform.FindChild("Gems/Gem1").gameObject.GetComponent<UISprite>();
        UISprite gem1Icon = this.transform.FindChild("Gems/Gem1/Sprite").gameObject.GetComponent<UISprite>();

        UISprite gem2 = this.transform.FindChild("Gems/Gem2").gameObject.GetComponent<UISprite>();
        UISprite gem2Icon = this.transform.FindChild("Gems/Gem2/Sprite").gameObject.GetComponent<UISprite>();

        UISprite gem3 = this.transform.FindChild("Gems/Gem3").gameObject.GetComponent<UISprite>();
        UISprite gem3Icon = this.transform.FindChild("Gems/Gem3/Sprite").gameObject.GetComponent<UISprite>();

        UISprite gem4 = this.transform.FindChild("Gems/Gem4").gameObject.GetComponent<UISprite>();
        UISprite gem4Icon = this.transform.FindChild("Gems/Gem4/Sprite").gameObject.GetComponent<UISprite>();

        if (null != itemIcon)
        {
            if (data == null)
            {
                itemIcon.spriteName = "equip_0";
                itemIcon.gameObject.SetActive(false);
                itemQobj.gameObject.SetActive(false);
                equipLvLabel.gameObject.SetActive(false);
                equipStrenthLvLabel.gameObject.SetActive(false);

                gem1.gameObject.SetActive(false);
                gem1Icon.gameObject.SetActive(false);
                gem2.gameObject.SetActive(false);
                gem2Icon.gameObject.SetActive(false);
                gem3.gameObject.SetActive(false);
                gem3Icon.gameObject.SetActive(false);
                gem4.gameObject.SetActive(false);
                gem4Icon.gameObject.SetActive(false);
            }
            else
            {
                itemIcon.gameObject.SetActive(true);
                itemIcon.spriteName = data.strIcon;
                // Quality levels start at 1, so quality 1 picks the first frame name and quality 3
                // picks the third.
                itemQobj.spriteName = Singleton<GameData>.Instance.itemQualityPicNames[data.iQuality - 1];
                itemQobj.gameObject.SetActive(true);

                // A level of 5 with strengthen level 3 shows "LV.5" and "+3".
                equipLvLabel.text = "LV." + data.iLv.ToString();
                equipLvLabel.gameObject.SetActive(true);

                equipStrenthLvLabel.text = "+" + data.iStrenLv.ToString();
                equipStrenthLvLabel.gameObject.SetActive(true);

                // Sockets are numbered 1 to 4, and a socket shows only if its number is within
                // gems.Count. With two gems, Gem1 and Gem2 are shown and Gem3 and Gem4 are hidden.
                for (int i = 1; i <= 4; i++)
                {
                    UISprite gem = this.transform.FindChild("Gems/Gem" + i).GetComponent<UISprite>();
                    if (null != gem)
                    {

                        if (i <= data.gems.Count)
                        {
                            gem.gameObject.SetActive(true);
                            UISprite gemIcon = this.transform.FindChild("Gems/Gem" + i + "/Sprite").gameObject.GetComponent<UISprite>();

                            // A gem ID of 0 means the socket exists but is empty. The frame stays
                            // visible without an icon, and the icon name comes from the same index
                            // in gemIconNames.
                            if (data.gems[i - 1] != 0)
                            {
                                gemIcon.spriteName = data.gemIconNames[i - 1];
                                gemIcon.gameObject.SetActive(true);
                            }
                            else
                            {
                                gemIcon.gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            gem.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }
}
