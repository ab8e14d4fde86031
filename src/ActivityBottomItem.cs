/*
 * Fills one entry of the lower activity list from an ActivityData, with up to two reward icons, a
 * localized caption and a corner badge sprite. A click on the background passes the activity id to
 * callback. ShowUI stores the data so the click handler can read it later. callback is assigned by
 * the owning list, and a click before ShowUI does nothing.
 */
using UnityEngine;
using R2.Util;
using OBRANOR.Config;

public class ActivityBottomItem : MonoBehaviour
{
    public GameObject bg;

    public UISprite iconBg1;

    public UISprite iconBg2;

    public UILabel instuction;

    public UISprite jiaobiao;

    /// <summary>
    /// Receives iActivityId on click. It is invoked without a null check, so it has to be set
    /// before the background can be clicked.
    /// </summary>
    public System.Action<byte> callback;

    //数据依赖
    public ActivityData m_ActivityData;

    void Awake()
    {
        UIEventListener.Get(bg).onClick = OnBgClick;
    }

    public void ShowUI(ActivityData data)
    {
        m_ActivityData = data;

        // Each icon slot is shown only if the list has an entry for it: zero entries hide both
        // slots, and one entry hides the second.
        if (data.iconList.Count < 1)
        {
            iconBg1.gameObject.SetActive(false);
        }
        else
        {
            iconBg1.gameObject.SetActive(true);
            UISprite icon = iconBg1.transform.FindChild("Icon").GetComponent<UISprite>();
            UISprite kuang = iconBg1.transform.FindChild("Kuang").GetComponent<UISprite>();
            int iconId = data.iconList[0];
            // The id range picks the atlas. Below 10000 uses Atlas[0], 10000 to 19999 uses
            // Atlas[1], and 20000 or more uses Atlas[2], which is the only range that shows the
            // quality frame. For example, id 15000 goes to Atlas[1] with no frame.
            if (iconId < 10000)
            {
                icon.atlas = TipsManager.Instance.Atlas[0];
                kuang.gameObject.SetActive(false);
            }
            else if (iconId < 20000)
            {
                icon.atlas = TipsManager.Instance.Atlas[1];
                kuang.gameObject.SetActive(false);
            }
            else
            {
                icon.atlas = TipsManager.Instance.Atlas[2];
                kuang.gameObject.SetActive(true);
            }

            OBRANOR.Config.R2CfgItem itemdata = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get(iconId);
            if (itemdata != null)
            {
                icon.spriteName = itemdata.icon;
                if (kuang.gameObject.activeSelf)
                {
                    // Quality is 1-based, so quality 1 selects itemQualityPicNames[0].
                    kuang.spriteName = GameData.Instance.itemQualityPicNames[itemdata.quality - 1];
                }
            }
            else
            {
                // An unknown id only logs, and the icon keeps whatever sprite it had before.
                LoggerHelper.Error("物品不存在id=" + iconId);
            }
        }

        if (data.iconList.Count < 2)
        {
            iconBg2.gameObject.SetActive(false);
        }
        else
        {
            iconBg2.gameObject.SetActive(true);
            UISprite icon = iconBg2.transform.FindChild("Icon").GetComponent<UISprite>();
            UISprite kuang = iconBg2.transform.FindChild("Kuang").GetComponent<UISprite>();
            int iconId = data.iconList[1];
            if (iconId < 10000)
            {
                icon.atlas = TipsManager.Instance.Atlas[0];
                kuang.gameObject.SetActive(false);
            }
            else if (iconId < 20000)
            {
                icon.atlas = TipsManager.Instance.Atlas[1];
                kuang.gameObject.SetActive(false);
            }
            else
            {
                icon.atlas = TipsManager.Instance.Atlas[2];
                kuang.gameObject.SetActive(true);
            }

            // Same atlas and frame rules as the first slot, applied to the second list entry, with
            // the table checked before reading.
            if (R2ConfigBase<int, R2CfgItem>.dataMap.ContainsKey(iconId))
            {
                R2CfgItem itemdata = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get(iconId);
                icon.spriteName = itemdata.icon;
                if (kuang.gameObject.activeSelf)
                {
                    kuang.spriteName = GameData.Instance.itemQualityPicNames[itemdata.quality - 1];
                }
            }
            else
            {
                LoggerHelper.Error("物品不存在id=" + iconId);
            }
        }

        if (data.strTitleLanID == string.Empty)
        {
            instuction.gameObject.SetActive(false);
        }
        else
        {
            instuction.gameObject.SetActive(true);
            instuction.text = LanguageRead.TextById(data.strTitleLanID);
            // With the second icon showing, the caption shifts right by half of that icon's width,
            // so a width of 80 puts it at x = 40. Otherwise it sits at the origin.
            if (iconBg2.gameObject.activeSelf)
            {
                instuction.transform.localPosition = new Vector3(iconBg2.localSize.x / 2, 0, 0);
            }
            else
            {
                instuction.transform.localPosition = new Vector3(0, 0, 0);
            }
        }

        if (data.strTips == string.Empty)
        {
            jiaobiao.gameObject.SetActive(false);
        }
        else
        {
            jiaobiao.gameObject.SetActive(true);
            // The tip string is used directly as the badge sprite name.
            jiaobiao.spriteName = data.strTips;
        }
    }

    void OnBgClick(GameObject go)
    {
        if (m_ActivityData == null)
        {
            return;
        }

        callback(m_ActivityData.iActivityId);
    }
}
