/*
 * A tip entry that shows either a plain message or an item icon with a message, plays its
 * Animation, and passes itself to the stored callback when OnAnimationFinished runs. Each Show
 * replaces the callback, so only the most recent one is called.
 */
using UnityEngine;
using R2;
using R2.Util;
using System;

public class TipsItem : MonoBehaviour {
    public UISprite icon;
    public UILabel msgLable;
    Action<TipsItem> callback;
    Animation animation;

    void Awake()
    {
        animation = this.GetComponent<Animation>();
        if (animation == null)
        { LoggerHelper.Error("Animation组件丢失", true); }
    }

    void OnAnimationFinished()
    {
        if (callback != null)
        { callback(this); }
    }

    public void Show(string msg, Action<TipsItem> finishedCallBack)
    {
        msgLable.text = ColorUtil.SetTextColor(msg, "dd0000");
        icon.cachedGameObject.SetActive(false);
        if (animation != null)
        {
            animation.Play();
        }
        callback = finishedCallBack;
    }

    /// <summary>
    /// The atlas is chosen by ID band: below 10000 uses Atlas[0], 10000 to 19999 uses Atlas[1], and
    /// anything else uses Atlas[2], so 15000 uses Atlas[1]. When Get returns null, the error is
    /// logged and the icon keeps its previous sprite.
    /// </summary>
    public void Show(int itemID, string msg, Action<TipsItem> finishedCallBack)
    {
        icon.cachedGameObject.SetActive(true);
        var item = OBRANOR.Config.R2CfgItem.dataMap.Get(itemID);
        if (item == null)
        {
            LoggerHelper.Error("itemID不存在id="+ itemID, true);
        }
        else
        {
            if (itemID < 10000)
            {
                icon.atlas = TipsManager.Instance.Atlas[0];
            }
            else if (itemID < 20000)
            {
                icon.atlas = TipsManager.Instance.Atlas[1];
            }
            else
            {
                icon.atlas = TipsManager.Instance.Atlas[2];
            }
            icon.spriteName = item.icon;
        }
        msgLable.text = msg;
        if (animation != null)
        {
            animation.Play();
        }
        callback = finishedCallBack;
    }
}
