/*
 * One row of the system mail list, rebound by MailWrapPanel through UpdateItem. The row shows
 * either a Get button, when attachments remain, or a Delete button, and a click sends a read
 * request for a status 0 mail before opening the detail popup. Both its own Delete button and the
 * popup's delete callback hand the row to CallBack for removal. While enabled it refreshes on
 * GetAllAttShow and on UpdateSysMailItem for its own mail id.
 */
using UnityEngine;
using System;
using LanveTo;
using OBRANOR.Config;
using System.Collections.Generic;

public class SystemMailItem : MailWrapItemBase {

    public UILabel NameLable;
    public UILabel ContentLable;
    public UILabel TipsLable;
    public UIButton GetBtn;
    public UIButton DeleteBtn;
    public GameObject Normal;
    public GameObject read;
    INFO_MAIL_SYSTEM mail;
    
    // Use this for initialization
    void Awake () {
        UIEventListener.Get(gameObject).onClick = OnItemClick;
        EventDelegate.Add(GetBtn.onClick, OnGetBtnClick);
        EventDelegate.Add(DeleteBtn.onClick, OnDeleteBtnClick);
	}

    /// <summary>
    /// Listeners exist only while the row is active, and pooled rows are kept inactive, so hidden
    /// rows ignore these events.
    /// </summary>
    void OnEnable()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.GetAllAttShow, GetAllAtt);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateSysMailItem, OnUpdateItem);
    }
    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.GetAllAttShow, GetAllAtt);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSysMailItem, OnUpdateItem);
    }

    /// <summary>
    /// Any GetAllAttShow event refreshes the row from its current node, without checking which mail
    /// it concerns.
    /// </summary>
    void GetAllAtt(params object[] par)
    {
        UpdateItem(Node);
    }

    void OnItemClick(GameObject go)
    {
        if (mail.status == 0)
        {
            Singleton<MailLogic>.Instance.RequestReadSysMail(mail);
            UpdateItem(Node);
        }

        Singleton<UIManager>.Instance.getWindow<MailWindow>().ShowSysMailDetail(mail, outDeleteCallback);
    }

    /// <summary>
    /// The delete request is sent before the row is handed to the wrap panel.
    /// </summary>
    void OnDeleteBtnClick()
    {
        Singleton<MailLogic>.Instance.RequestDeleteSysMail(mail);
        CallBack(this);
    }

    void outDeleteCallback()
    {
        CallBack(this);
    }

    void OnUpdateItem(params object[] par)
    {
        if (par.Length > 0 && par[0] != null)
        {
            int id = (int)par[0];
            if (id == mail.mailId)
            {
                UpdateItem(Node);
            }
        }
    }

    /// <summary>
    /// Only sends the request and shows tips; the row's buttons change on its next UpdateItem, not
    /// here.
    /// </summary>
    void OnGetBtnClick()
    {
        Singleton<MailLogic>.Instance.RequestGetAttachments(mail);
        for (int i = 0; i < mail.attachments.Count; i++)
        {
            if (mail.attachments[i].itemId > 10000)
            {
                TipsManager.Instance.ShowItemMoveToPack(mail.attachments[i].itemId, GetBtn.transform);
            }           
        }

    }

    public override void UpdateItem(LinkedListNode<object> node)
    {
        base.UpdateItem(node);
        try
        {
            mail = node.Value as INFO_MAIL_SYSTEM;
        }
        catch 
        {
            Debug.Log("sdad");
        }
       
        TipsLable.text = LanguageRead.TextById("mail1003");
        // Same title and content modes as the detail popup, except that mode 1 and the plain mode
        // append the day text from GetDay to the title.
        if (mail.isMultiLan == 1)
        {
            NameLable.text = LanguageRead.TextById(mail.title)+ GetDay(mail.time);
            string[] ss = mail.content.Split('#');
            string[] str = ss[1].Split('|');
            ContentLable.text = LanguageRead.TextById(ss[0],str);
        }
        else if (mail.isMultiLan == 2)
        {
            NameLable.text = MailData.Pare(mail.title);
            ContentLable.text = MailData.Pare(mail.content);
        }
        else
        {
            NameLable.text = mail.title + GetDay(mail.time);
            ContentLable.text = mail.content;          
        }      
        read.gameObject.SetActive(!(mail.status == 0));
        Normal.gameObject.SetActive(mail.status == 0);
        // Get shows only for a status other than 2 with attachments present; Delete shows exactly
        // when Get is hidden.
        GetBtn.gameObject.SetActive(mail.status != 2 && mail.attachments.Count > 0);
        DeleteBtn.gameObject.SetActive(!GetBtn.gameObject.activeSelf);
        SetTextColor(mail.status);
    }

    /// <summary>
    /// Reads the value as a duration in seconds and keeps whole days truncated toward zero: 200000
    /// gives 2, while anything above -86400 gives 0, so only -86400 or less picks mail1017.
    /// </summary>
    string GetDay(int seconds)
    {
        string str;
        System.TimeSpan ts = System.TimeSpan.FromSeconds(seconds);
        if (ts.Days < 0)
        {
            str= LanguageRead.TextById("mail1017");
        }
        else
        {
             str = LanguageRead.TextById( "mail1002" , ts.Days);
        }
        return str;
    }
 

    /// <summary>
    /// Status 0 gets the first colour set and any other status the second; the name colour is the
    /// same in both, only its effect colour changes.
    /// </summary>
    public void SetTextColor(int read)
    {
        if (read == 0)
        {
            NameLable.color = new Color32(0xFF, 0xF7, 0xE0, 0xFF);
            NameLable.effectColor = new Color32(0x88, 0x53, 0x18, 0xFF);
            ContentLable.color = new Color32(0x65, 0x3F, 0x1B, 0xFF);
            TipsLable.color = new Color32(0xC1, 0x3F, 0x31, 0xFF);
        }
        else
        {
            NameLable.color = new Color32(0xFF, 0xF7, 0xE0, 0xFF);
            NameLable.effectColor = new Color32(0x59, 0x59, 0x59, 0xFF);
            ContentLable.color = new Color32(0x56, 0x47, 0x39, 0xFF);
            TipsLable.color = new Color32(0x64, 0x64, 0x64, 0xFF);
        }
    }
}
