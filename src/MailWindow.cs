/*
 * Mail window whose close button removes it. Its other methods hand work to child panels, either
 * forwarding a mail and delete callback to a detail panel or writing the recipient into
 * mailData.writeMailInfo before WriteMailPanel.Show reads it.
 */
using UnityEngine;
using System;
using LanveTo;

public class MailWindow : WindowBase
{
    public WriteMailPanel WriteMailPanel;

    public SystemMailDetail sysMailDetail;

    public PersonalMailDetail perMailDetail;

    public override void OnAwake()
    {
        base.OnAwake();
    }

    public override void buttonEventBase(GameObject go)
    {
        // Buttons are told apart by GameObject name, and only CloseBtn is handled here.
        base.buttonEventBase(go);
        string thisName = go.name;

        switch (thisName)
        {
            case "CloseBtn":
                Singleton<UIManager>.Instance.removeWindow(this, null);
                break;
        }   

    }
   
    /// <summary>
    /// 展示发送邮件窗口
    /// </summary>
    public void ShowMailWindow(string Name, int type)
    {
        Singleton<GameData>.Instance.mailData.writeMailInfo.recipientName = Name;
        Singleton<GameData>.Instance.mailData.writeMailInfo.type = type;

        WriteMailPanel.Show();
    }
	
	/// <summary>
	/// 重载展示发送邮件窗口
	/// </summary>
	public void ShowMailWindow()
	{
		// Clears the recipient and uses type 1.
		Singleton<GameData>.Instance.mailData.writeMailInfo.recipientName = string.Empty;
		Singleton<GameData>.Instance.mailData.writeMailInfo.type = 1;
		
		WriteMailPanel.Show();
	}

    /// <summary>
    /// 展现系统邮件窗口
    /// </summary>
    public void ShowSysMailDetail(INFO_MAIL_SYSTEM mail, Action deleteCallBack)
    {
        sysMailDetail.Show(mail, deleteCallBack);
    }

    /// <summary>
    /// 展现个人邮件窗口
    /// </summary>
    public void ShowPerMailDetail(INFO_MAIL_PERSONAL mail, Action deleteCallBack)
    {
        perMailDetail.Show(mail, deleteCallBack);
    }


}
