/*
 * Popup for one system mail: Show picks title and body according to isMultiLan, toggles the Get
 * and Delete buttons by status, and fills the attachment slots. Getting attachments sends the
 * request, shows tips for large item ids, then calls Show again with the same mail and callback to
 * refresh the popup.
 */
using UnityEngine;
using LanveTo;
using OBRANOR.Config;
using R2;
using R2Utility;
using System;

public class SystemMailDetail : MonoBehaviour
{
    public UILabel MailTitle;
    public UILabel Content;
    public AttachmentItem[] Atts;
    public UIButton CloseBtn;
    public UIButton GetBtn;
    public UIButton DeleteBtn;

    
    INFO_MAIL_SYSTEM mmail;
    Action DeleteCallback;
    void Awake()
    {
        EventDelegate.Add(CloseBtn.onClick, OnCloseBtnClick);
        EventDelegate.Add(GetBtn.onClick, OnGetBtnClick);
        EventDelegate.Add(DeleteBtn.onClick, OnDeleteBtnClick);
    }

    void OnDeleteBtnClick()
    {
        Singleton<MailLogic>.Instance.RequestDeleteSysMail(mmail);
        DeleteCallback();
        ClosePanel();
    }

    void OnGetBtnClick()
    {
        Singleton<MailLogic>.Instance.RequestGetAttachments(mmail);
        ShowAtt(mmail);
        for (int i = 0; i < mmail.attachments.Count; i++)
        {
            // Only item ids above 10000 get a move-to-pack tip anchored on the Get button.
            if (mmail.attachments[i].itemId > 10000)
            {
                TipsManager.Instance.ShowItemMoveToPack(mmail.attachments[i].itemId, GetBtn.transform);
            }
        }
        Show(mmail, DeleteCallback);
    }

    void OnCloseBtnClick()
    {
        ClosePanel();
    }

    void ClosePanel()
    {
        gameObject.SetActive(false);
    }

    public void Show(INFO_MAIL_SYSTEM mail, Action deleteCallBack)
    {
        DeleteCallback = deleteCallBack;
        // Status 2 shows Delete and hides Get; any other status does the reverse.
        DeleteBtn.gameObject.SetActive(mail.status == 2);
        GetBtn.gameObject.SetActive(!(mail.status == 2));
        mmail = mail;
        gameObject.SetActive(true);
        if (mail.isMultiLan == 1)
        {
            MailTitle.text = LanguageRead.TextById(mail.title);
            string[] ss = mail.content.Split('#');
            string[] str = ss[1].Split('|');
            Content.text = LanguageRead.TextById(ss[0], str);
        }
        else if (mail.isMultiLan == 2)
        {
            MailTitle.text = MailData.Pare( mail.title);
            Content.text = MailData.Pare( mail.content);
        }
        else
        {
            MailTitle.text = mail.title;
            Content.text = mail.content;    
        }
        ShowAtt(mail);
    }

    void ShowAtt(INFO_MAIL_SYSTEM mail)
    {
        // Always drives five slots, so Atts needs at least five entries; slots past the attachment
        // count get null and false.
        for (int i = 0; i < 5; i++)
        {
            if (i < mail.attachments.Count)
            {
                Atts[i].Show(mail.attachments[i], mail.status == 2);
            }
            else
            {
                Atts[i].Show(null,false);
            }
        }
    }
}
