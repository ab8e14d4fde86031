/*
 * Fills one mail attachment slot. A null attachment hides the icon, tag, quality frame and count.
 * Otherwise all four are shown and, when the item id is found in the item config, set from it,
 * with the tag shown only when hasre is true.
 */
using UnityEngine;
using LanveTo;
using OBRANOR.Config;

public class AttachmentItem : MonoBehaviour
{
    public UISprite Icon;

    public GameObject Tag;

    public UILabel Count;

    public SpriteSwitch qa;

    /// <summary>
    /// hasrecevied 是否已领取，用来隐藏已领取的物体
    /// </summary>
    public void Show(INFO_MAIL_ATTACHMENTS att, bool hasre)
    {
        if (att == null)
        {
            Icon.gameObject.SetActive(false);
            Tag.SetActive(false);
            qa.gameObject.SetActive(false);
            Count.cachedGameObject.SetActive(false);

            return;
        }
        Icon.gameObject.SetActive(true);
        Tag.SetActive(true);
        qa.gameObject.SetActive(true);
        Count.cachedGameObject.SetActive(true);

        R2CfgItem itemcfg = R2ConfigBase<int, R2CfgItem>.dataMap.Get(att.itemId);

        // If the id has no config entry, the widgets stay visible with their previous contents.
        if (itemcfg != null)
        {

            Icon.atlas = TipsManager.Instance.GetAtlas(att.itemId);
            Icon.spriteName = itemcfg.icon;

            Tag.SetActive(hasre);

            Count.text = att.itemCnt.ToString();

            //设置底框
            qa.ChangeSprite(itemcfg.quality);

        }
    }
}
