/*
 * Shows one check-in reward with its icon, a quality frame for ids of 20000 and above, and a
 * marker driven by sign. Pressing it shows the item's tip through CheckInWindow, and releasing
 * hides it.
 */
using UnityEngine;
using R2.Util;
using OBRANOR.Config;

public class CheckInBottomItem : MonoBehaviour
{
    public UISprite icon;

    public GameObject getGo;

    public UISprite kuang;

    int m_iItemId;

    int m_iNum;

    void Awake()
    {
        // onPress reports both press and release, which drive showing and hiding the tip.
        UIEventListener.Get(this.gameObject).onPress = IconPressCallback;
    }

    public void ShowUI(Reward rewardData, bool sign)
    {
        if (rewardData.iRewardId < 10000)
        {
            icon.atlas = TipsManager.Instance.Atlas[0];
            //品质框
            kuang.gameObject.SetActive(false);
        }
        else if (rewardData.iRewardId < 20000)
        {
            icon.atlas = TipsManager.Instance.Atlas[1];
            //品质框
            kuang.gameObject.SetActive(false);
        }
        else
        {
            icon.atlas = TipsManager.Instance.Atlas[2];
            //品质框
            kuang.gameObject.SetActive(true);
        }

        // Ids absent from the item table leave the icon's sprite unchanged.
        if (R2ConfigBase<int, R2CfgItem>.dataMap.ContainsKey(rewardData.iRewardId))
        {
            OBRANOR.Config.R2CfgItem itemdata = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get(rewardData.iRewardId);
            icon.spriteName = itemdata.icon;
            if (kuang.gameObject.activeSelf)
            {
                kuang.spriteName = GameData.Instance.itemQualityPicNames[itemdata.quality - 1];
            }
        }

        getGo.SetActive(sign);
        // Id and count are kept for the press handler, and both are 0 until ShowUI runs.
        m_iItemId = rewardData.iRewardId;

        m_iNum = rewardData.iRewardNum;
    }

    public void IconPressCallback(GameObject go, bool state)
    {
        if (state)
        {
            UIManager.Instance.getWindow<CheckInWindow>().ShowTips(m_iItemId, m_iNum);
        }
        else
        {
            UIManager.Instance.getWindow<CheckInWindow>().HideTips();
        }
    }
}
