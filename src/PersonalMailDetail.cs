/*
 * Popup showing one personal mail: Show fills in sender, level, text, send time and hero icon, and
 * the buttons close it, open the mail window to reply to the sender, or request deletion.
 */
using System;
using R2;

using UnityEngine;
using OBRANOR.Config;
using LanveTo;
using R2Utility;

public class PersonalMailDetail : MonoBehaviour {
    public UISprite Icon;
    public UILabel RoleName;
    public UILabel Tips;
    public UILabel content;
    public UILabel LvLable;
    public UIButton DeleteBtn;
    public UIButton ReBtn;
    public UIButton closeBtn;
    INFO_MAIL_PERSONAL mMail;

    public Action DeleteCallback;
    void Awake()
    {
        EventDelegate.Add(DeleteBtn.onClick, OndeleteClick);
        EventDelegate.Add(ReBtn.onClick, OnReClick);
        EventDelegate.Add(closeBtn.onClick, OnClose);
    }

    void OnClose()
    {
        ClosePanel();
    }

    void ClosePanel()
    {
        gameObject.SetActive(false);
    }
    void OnReClick()
    {
        Singleton<UIManager>.Instance.getWindow<MailWindow>().ShowMailWindow(mMail.fromName,2);
        ClosePanel();
    }

    /// <summary>
    /// Sends the delete request, then runs the callback given to Show so the list can drop its row;
    /// Show must run first because mMail and DeleteCallback come from it.
    /// </summary>
    void OndeleteClick()
    {
        Singleton<MailLogic>.Instance.RequestDeletePerMail(mMail);
        DeleteCallback();
        ClosePanel();
    }

    public void Show(INFO_MAIL_PERSONAL mail,Action deleteCallBack)
    {
        DeleteCallback = deleteCallBack;
        LvLable.text = "LV." + mail.lv.ToString();
        gameObject.SetActive(true);
        mMail = mail;
        
        RoleName.text = mail.fromName;
        content.text = mail.content;
        // The stamp is converted by TimeManager and formatted with the current culture's general
        // ("g") date and time pattern.
        Tips.text = string.Format("{0:g}", Singleton<TimeManager>.Instance.StampToDateTime(mail.time));
        
        // Hero config is looked up by career, and its icon array is indexed by sex.
        var card = R2ConfigBase<int, R2CfgHero>.dataMap.Get(mail.career);
        if (card != null)
        {
            Icon.spriteName = card.icon[mail.sex];
        }
        else
        {
            Debug.Log("数据错误");
        }
    }
}
