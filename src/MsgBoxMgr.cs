/*
 * Queues modal confirm and hint messages and shows them one at a time in a single ConfirmBox
 * instance that is loaded on first need. Each Show method enqueues a ConfirmBoxMessage whose
 * callback runs the caller's handler, clears the current message and calls CheckConfirmBoxMessage.
 * That method then either shows the next queued message or hides the box. ConfirmBox turns button
 * clicks into the callback, passing the confirm result and the state of its don't-show toggle.
 * ShowConfirmBox remembers, per ConfirmBoxID, a confirmed answer given with that toggle ticked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Assets.Scripts.R2Core;
/// <summary>
/// 需要启用不在提示的选项的确定框ID
/// </summary>
public enum ConfirmBoxID
{
    HeroPubExpOverfow,      //酒馆经验溢出
    HeroStages,             //英雄崁位系统
    GemUp,  //宝石升级合成总开关
    CommonPopUp,
    DeftNums1,
    DeftNums2,
    EquipDetail,
    Smelt,
    SoulActiveUp1,
    SoulActiveUp2,
    SoulReset,
    Transform1,
    Transform2,
}

public class ConfirmBoxMessage
{
    public string Title;
    public string Content;
    public ConfirmBoxType Type;
    /// <summary>
    /// ConfirmBox invokes this with the confirm result and the toggle value. Every Show method
    /// supplies it.
    /// </summary>
    public Action<bool, bool> Callback;
    public bool bShowSelect;
    public string iconName;
    public string iconTips;
    /// <summary>
    /// Every Show method except ShowIconBox leaves this at default(BoxStyle).
    /// </summary>
    public BoxStyle boxStyle;
}
public class ConfirmBox : WindowBase
{
    public UILabel Title;
    public UILabel Content;
    public UIToggle Select;
    public GameObject Type_OK;
    public GameObject Type_OK_Cancel;

    private Transform Icon;

    private ConfirmBoxMessage m_message;
    //确认框与ID
    private static Dictionary<string, int> kp;
    /// <summary>
    /// Cancel and CloseBtn both report false, and other button names are ignored. The second
    /// argument is the toggle's current value even while the toggle is hidden.
    /// </summary>
    public override void buttonEventBase(GameObject go)
    {
        switch (go.name)
        {
            case "Cancel":
                m_message.Callback(false, Select.value);
                break;
            case "CloseBtn":
                m_message.Callback(false, Select.value);
                break;
            case "Confirm":
                m_message.Callback(true, Select.value);
                break;
        }
    }
    public void SetMessage(ConfirmBoxMessage message)
    {
        m_message = message;
        Title.text = message.Title;
        Content.text = message.Content;

        // BoxStyle.simple swaps the content background for the Type1 frame, and every other style
        // does the reverse.
        if (message.boxStyle == BoxStyle.simple)
        {
            U3DUtils.SetActive(this.transform, "BgFrame/ContentBg", false);
            U3DUtils.SetActive(this.transform, "BgFrame/Type1", true);
        }
        else
        {
            U3DUtils.SetActive(this.transform, "BgFrame/ContentBg", true);
            U3DUtils.SetActive(this.transform, "BgFrame/Type1", false);
        }

        if (message.Type == ConfirmBoxType.OK)
        {
            this.Type_OK.SetActive(true);
            this.Type_OK_Cancel.SetActive(false);
        }
        else
        {
            // The don't-show toggle is reset for each OK/Cancel message so that an earlier tick
            // does not carry over. OK-only messages keep the old value.
            this.Select.value = false;
            this.Type_OK.SetActive(false);
            this.Type_OK_Cancel.SetActive(true);
        }

        this.Select.gameObject.SetActive(message.bShowSelect);

        // The Icon child is looked up on first use and then cached.
        if (Icon == null)
        {
            Icon = transform.FindChild("Icon");
        }
        if (!string.IsNullOrEmpty(message.iconName))
        {
            Icon.gameObject.SetActive(true);
            U3DUtils.ChangeSprite(Icon, message.iconName);
            //toolTipText
            U3DUtils.ChangeLabelTex(Icon, "IconTips", message.iconTips);
        }
        else
        {
            Icon.gameObject.SetActive(false);
        }
    }
}

public class MsgBoxMgr : Singleton<MsgBoxMgr>
{
    /// <summary>
    /// Set when the box prefab load starts and never cleared. Once the load finishes, m_confirmBox
    /// is non-null and this flag is no longer consulted.
    /// </summary>
    private bool m_loadingConfirmBox;
    ConfirmBox m_confirmBox;
    /// <summary>
    /// Holds the message currently on screen. A null value means the box is free for the next
    /// queued message.
    /// </summary>
    ConfirmBoxMessage m_confirmMsg;
    Queue<ConfirmBoxMessage> m_msgQueue = new Queue<ConfirmBoxMessage>();
    /// <summary>
    /// Remembered answers per ID. Only confirmed answers given with the toggle ticked are stored,
    /// so every stored value is true.
    /// </summary>
    private Dictionary<ConfirmBoxID, bool> m_notshowDic = new Dictionary<ConfirmBoxID, bool>();
    public void ShowConfirmBox(ConfirmBoxID id, string title, string content, Action<bool> closehandler = null)
    {
        // A remembered ID bypasses the queue and calls the handler at once with the stored value,
        // which is true.
        if (m_notshowDic.ContainsKey(id))
        {
            if (closehandler != null)
            {
                closehandler(m_notshowDic[id]);
            }
            return;
        }
        this.m_msgQueue.Enqueue(new ConfirmBoxMessage()
        {
            Title = title,
            Content = content,
            Type = ConfirmBoxType.OK_Cancel,
            bShowSelect = true,
            Callback = (ok_cancel, not_show) =>                                                                     //NOTE:closehandler判断
            {
                if (closehandler != null)
                {
                    closehandler(ok_cancel);
                }
                // Cancelling with the toggle ticked is not remembered, so the box appears again
                // next time.
                if (not_show && ok_cancel)
                {
                    m_notshowDic[id] = ok_cancel;
                }
                m_confirmMsg = null;
                // Clearing m_confirmMsg before the check lets the next queued message show, or
                // hides the box when the queue is empty.
                CheckConfirmBoxMessage();
            }
        });
        this.CheckConfirmBoxMessage();
    }
    /// <summary>
    /// 确认框 不可关闭
    /// </summary>
    /// <param name="title"></param>
    /// <param name="content"></param>
    /// <param name="closehandler"></param>
    public void ShowConfirmBox2(string title, string content, Action<bool> closehandler = null)
    {
        this.m_msgQueue.Enqueue(new ConfirmBoxMessage()
        {
            Title = title,
            Content = content,
            Type = ConfirmBoxType.OK_Cancel,
            bShowSelect = false,
            Callback = (ok_cancel, not_show) =>                                                                     //NOTE:closehandler判断
            {
                if (closehandler != null)
                {
                    closehandler(ok_cancel);
                }
                m_confirmMsg = null;
                CheckConfirmBoxMessage();
            }
        });
        this.CheckConfirmBoxMessage();
    }

    /// <summary>
    /// 提示框
    /// </summary>
    /// <param name="title">标题</param>
    /// <param name="content">提示内容</param>
    /// <param name="closehandler">委托回调</param>
    public void ShowHintBox(string title, string content, Action<bool> closehandler = null)
    {
        this.m_msgQueue.Enqueue(new ConfirmBoxMessage()
        {
            Title = title,
            Content = content,
            Type = ConfirmBoxType.OK,
            bShowSelect = false,
            Callback = (ok_cancel, no_more) =>                                                                      //NOTE:closehandler判断
            {
                if (closehandler != null)
                {
                    closehandler(ok_cancel);
                }
                m_confirmMsg = null;
                CheckConfirmBoxMessage();
            }
        });
        this.CheckConfirmBoxMessage();
    }

    /// <summary>
    /// 带道具图标的提示框
    /// </summary>
    /// <param name="title"></param>
    /// <param name="content"></param>
    /// <param name="closehandler"></param>
    /// <param name="icon"></param>
    /// <param name="tips"></param>
    /// <param name="bSelect"></param>
    /// <param name="style"></param>
    public void ShowIconBox(string title, string content, Action<bool> closehandler, string icon, string tips, bool bSelect = false, BoxStyle style = BoxStyle.Normal)
    {
        this.m_msgQueue.Enqueue(new ConfirmBoxMessage()
        {
            Title = title,
            Content = content,
            Type = ConfirmBoxType.OK_Cancel,
            boxStyle = style,
            iconName = icon,
            iconTips = tips,
            bShowSelect = bSelect,
            Callback = (ok_cancel, no_more) =>                                                                               //NOTE:closehandler判断
            {
                if (closehandler != null)
                {
                    closehandler(ok_cancel);
                }
                m_confirmMsg = null;
                CheckConfirmBoxMessage();
            }
        });
        this.CheckConfirmBoxMessage();
    }

    /// <summary>
    /// Runs after every enqueue, after each close and after the box prefab loads. It does nothing
    /// while a message is on screen.
    /// </summary>
    void CheckConfirmBoxMessage()
    {
        if (this.m_msgQueue.Count > 0)
        {
            if (m_confirmMsg != null) 
            {
                return;
            }

            if (this.m_confirmBox == null)
            {
                // Only one load is started however many messages arrive in the meantime. The load
                // callback runs this method again to show the first queued message.
                if (!m_loadingConfirmBox)
                {
                    m_loadingConfirmBox = true;
                    Singleton<AssetCacheMgr>.Instance.LoadInstance<GameObject>("UI/ConfirmBox.prefab", (gameobject) => 
                    {
                        m_confirmBox = gameobject.GetComponent<ConfirmBox>();
                        CheckConfirmBoxMessage();
                    });
                }
                return;
            }

            m_confirmMsg = this.m_msgQueue.Dequeue();
            this.m_confirmBox.gameObject.SetActive(true);
            this.m_confirmBox.SetMessage(m_confirmMsg);
        }
        else if (this.m_confirmBox != null)
        {
            // With an empty queue the box is hidden, which happens after the last message's
            // callback.
            this.m_confirmBox.gameObject.SetActive(false);
        }
    }
}
