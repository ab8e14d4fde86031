/*
 * Shows one equipment entry in chat: its icon, quality frame, item level, strengthen level and up
 * to four gem slots. Clicking the entry opens the equipment detail window with the equip last
 * passed to Show.
 */
using UnityEngine;
using LanveTo;
using OBRANOR.Config;

public class ChatEquipItem : MonoBehaviour {

    public SpriteSwitch equipKuangSprite;
    public UISprite equipIconSprite;
    public UILabel equipLv;

    public UILabel strenthLv;
    public UISprite[] gems;

    public INFO_EQUIP mequip;

    void Awake()
    {
        UIEventListener.Get(this.gameObject).onClick = Onclick;
    }

    void Onclick(GameObject go)
    {
        Singleton<UIManager>.Instance.openDialogWindow<EquipDetailWindow>((c) =>
        {
            c.ShowChatEquipUI(mequip);
        }
            );
    }
	/// <summary>
	/// mequip is replaced even when itemId has no item config, but in that case none of the widgets
	/// change.
	/// </summary>
	public void Show(INFO_EQUIP equip)
	{
        mequip = equip;
        R2CfgItem itemcfg = DictionaryExtend.Get(R2ConfigBase<int, R2CfgItem>.dataMap, equip.itemId);
        if (itemcfg != null)
        {
            equipIconSprite.spriteName = itemcfg.icon;
            equipKuangSprite.ChangeSprite(itemcfg.quality);
            equipLv.text ="LV."+ itemcfg.lv;

            strenthLv.text = "+" + equip.strenLv;

            // Handles exactly four slots, so gems needs at least four entries. A slot below
            // equip.gem.Count shows its frame, and it shows an icon only for a nonzero gem id. For
            // example, gems [id, 0] show an icon in slot 0, an empty frame in slot 1, and hide
            // slots 2 and 3.
            for (int i = 0; i < 4; i++)
            {
                GameObject go = gems[i].transform.parent.gameObject;
                if (go != null)
                {
                    if (i < equip.gem.Count)
                    {
                        go.gameObject.SetActive(true);

                        UISprite spr = gems[i];
                        if (equip.gem[i] != 0)
                        {
                            R2CfgItem gemcfg = DictionaryExtend.Get(R2ConfigBase<int, R2CfgItem>.dataMap, equip.gem[i]);
                            spr.spriteName = gemcfg.icon;
                            spr.gameObject.SetActive(true);
                        }
                        else
                        {
                            spr.gameObject.SetActive(false);
                        }

                    }
                    else
                    {
                        go.gameObject.SetActive(false);
                    }
                }
            }
        }
	}


}
