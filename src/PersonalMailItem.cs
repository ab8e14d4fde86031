/*
 * One row of the personal mail list, rebound by MailWrapPanel through UpdateItem to whichever data
 * node it shows. Clicking sends a read request for a status 0 mail, refreshes the row and opens
 * the detail popup. The popup's delete callback passes this row to CallBack, so the wrap panel
 * removes it from the layout.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;
using LanveTo;

public class PersonalMailItem : MailWrapItemBase {
    public UILabel NameLable;
    public UILabel ContentLable;
    public UILabel TipsLable;
    public UILabel LvLable;
    public UISprite Icon;
    public GameObject Normal;
    public GameObject read;
    INFO_MAIL_PERSONAL mail;
	// Use this for initialization
	void Awake () {
       
        // Registered in Awake rather than OnEnable, so the row keeps listening for
        // UpdateSysMailItem while pooled and inactive.
        UIEventListener.Get(gameObject).onClick = OnItemClick;
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateSysMailItem, OnUpdateItem);
	}

    void OnItemClick(GameObject go)
    {
        // Status 0 sends a read request and refreshes from the same node before the detail opens.
        if (mail.status == 0)
        {
            Singleton<MailLogic>.Instance.RequestReadPerMail(mail);
            UpdateItem(Node);
        }
        Singleton<UIManager>.Instance.getWindow<MailWindow>().ShowPerMailDetail(mail, OutDeleteCallback);
    }

    void OutDeleteCallback()
    {
        CallBack(this);
    }

    void OnDeleteBtnClick()
    {
        CallBack(this);
        Singleton<MailLogic>.Instance.RequestDeletePerMail(mail);
    }

    void OnUpdateItem(params object[] par)
    {
        // The event's first argument is a mail id; only the row showing that mail refreshes.
        if (par.Length > 0 && par[0] != null)
        {
            int id = (int)par[0];
            if (id == mail.mailId)
            {
                UpdateItem(Node);
            }
        }
    }
    void OnGetBtnClick()
    {
    }

    public override void UpdateItem(LinkedListNode<object> node)
    {
        // Base handling runs before the row reads its mail out of node.Value.
        base.UpdateItem(node);
        try
        {
            mail = node.Value as INFO_MAIL_PERSONAL;
        }
        catch
        {
            Debug.Log("sdad");
        }



        LvLable.text = "LV." + mail.lv.ToString();
        TipsLable.text = LanguageRead.TextById("mail1003");
        NameLable.text = mail.fromName;
        // Status 0 shows the Normal marker and the first colour set; any other status shows the
        // read marker and the second.
        read.gameObject.SetActive(!(mail.status == 0));
        Normal.gameObject.SetActive(mail.status == 0);
        ContentLable.text = mail.content;
        SetTextColor(mail.status);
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

    public void SetTextColor(int read)
    {
        if (read == 0)
        {
            NameLable.color =new Color32( 0xFF, 0xF7, 0xE0, 0xFF);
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
