/*
 * Handles the client side of in-game mail for system and personal mailboxes. The constructor
 * registers handlers for server mail messages; each handler decodes its message, updates the
 * shared mail data held in GameData and fires EventManager events so the UI can refresh. The
 * public Request methods build client messages and send them, and several change local mail state
 * at once instead of waiting for a reply. Requests that show "ConnectWindow" rely on the matching
 * reply handler to hide it. Mail lists are paged around a boundary mail id, and unread counts
 * drive the mail function tip through CheckMailFuncTips.
 */
using System.Collections.Generic;
using LanveTo;
using System;

public class MailLogic : Singleton<MailLogic>
{
    /// <summary>
    /// Handlers are registered here rather than in Init, so they are active as soon as the
    /// singleton instance is first created.
    /// </summary>
    public MailLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)enGameMsg.W2C_MAIL_SYSTEM_LIST, SystemMailListHandel);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)enGameMsg.W2C_MAIL_PERSONAL_LIST, PersonalMailListHandel);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)enGameMsg.W2C_MAIL_NEWMAIL, NewMailHandel);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)enGameMsg.W2C_MAIL_OP_RESULT, OPResultHandel);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)enGameMsg.W2C_MAIL_ONECLICK_ATTACHMENTS, GetAllAttsHandel); 
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)enGameMsg.W2C_MAIL_PERSONAL_MAIL_SUM, PersonalmailSum);

    }

    private void PersonalmailSum(ByteArray bytes)
    {
        W2C_MAIL_PERSONAL_MAIL_SUM msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MAIL_PERSONAL_MAIL_SUM>(bytes);

        // The server's total personal-mail count replaces the local one.
        Singleton<GameData>.Instance.mailData.InitPersonalMailCount(msg.sum); 

    }

    private void GetAllAttsHandel(ByteArray bytes)
    {
        // Closes the waiting window opened by ReqGetAllAtt.
        Singleton<UIManager>.Instance.HideWindow("ConnectWindow");

        W2C_MAIL_ONECLICK_ATTACHMENTS msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MAIL_ONECLICK_ATTACHMENTS>(bytes);

        // Local mail data is marked as claimed in one call rather than from the message contents;
        // msg itself is only passed on with the event.
        Singleton<GameData>.Instance.mailData.GetAllAttAndChangeStatue();

        CheckMailFuncTips();

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.GetAllAttShow, msg);



    }

    private void OPResultHandel(ByteArray bytes)
    {
        Singleton<UIManager>.Instance.HideWindow("ConnectWindow");
        W2C_MAIL_OP_RESULT msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MAIL_OP_RESULT>(bytes);

        // A code of 0 means success. Any other code is shown as localized text under the key "err"
        // plus the code, so a code of 3 reads key "err3".
        if (msg.code == 0)
        {
            Singleton<GameData>.Instance.mailData.UpdateSysMailStatus(msg.mailId, (byte)E_MailSysStatus.GETED);

            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSysMailItem, msg.mailId);
        }
        else
        {
            string tipsID = "err" + msg.code;
            TipsManager.Instance.ShowTips(LanguageRead.TextById(tipsID) + "!", R2Color.red);
            // On failure, the GETED status set early by RequestGetAttachments is turned back to
            // READED so the mail can be claimed again.
            Singleton<GameData>.Instance.mailData.UpdateSysMailStatus(msg.mailId, (byte)E_MailSysStatus.READED);
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSysMailItem, msg.mailId);
        }

       
        

    }

    private void NewMailHandel(ByteArray bytes)
    {
        W2C_MAIL_NEWMAIL msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MAIL_NEWMAIL>(bytes);
        // Unread counts are updated before CheckMailFuncTips so the tip reflects the new mail.
        Singleton<GameData>.Instance.mailData.UpdateUnreadMailCount(msg);

        CheckMailFuncTips();

        // Only NEW_COME notices fetch mail. For each mailbox that has new mail and a non-empty
        // cached list, a page ahead of the first cached mail's id is requested. A null or empty
        // list fetches nothing here.
        if (msg.nType == (byte)W2C_MAIL_NEWMAIL.Type.NEW_COME)
        {
            if (msg.sysCnt > 0)
            {
                if (Singleton<GameData>.Instance.mailData.SysMailList != null && Singleton<GameData>.Instance.mailData.SysMailList.Count > 0)
                {
                    INFO_MAIL_SYSTEM mail = Singleton<GameData>.Instance.mailData.SysMailList.First.Value as INFO_MAIL_SYSTEM;
                    ReqSysMailList_Pre(mail.mailId);
                }
            }

            if (msg.personalCnt > 0)
            {
                if (Singleton<GameData>.Instance.mailData.PerMailList != null && Singleton<GameData>.Instance.mailData.PerMailList.Count > 0)
                {
                    INFO_MAIL_PERSONAL mail = Singleton<GameData>.Instance.mailData.PerMailList.First.Value as INFO_MAIL_PERSONAL;
                    ReqPerMailList_Pre(mail.mailId);
                }
            }


        }

        

    }

    private void PersonalMailListHandel(ByteArray bytes)
    {
        Singleton<UIManager>.Instance.HideWindow("ConnectWindow");
        W2C_MAIL_PERSONAL_LIST msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MAIL_PERSONAL_LIST>(bytes);

        // isNew 0 appends the page to the end of the list (replies to ReqPerMailList_Last), and 1
        // puts it at the front (replies to ReqPerMailList_Pre). Any other value adds nothing but
        // still fires UpdateMailList.
        if (msg.isNew == 0)
        {
            Singleton<GameData>.Instance.mailData.AddLastPerMailList(msg.mailList);
        }
        else if (msg.isNew == 1)
        {
            Singleton<GameData>.Instance.mailData.AddFirstPerMailList(msg.mailList);
        }
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMailList);
    }

    private void SystemMailListHandel(ByteArray bytes)
    {
        Singleton<UIManager>.Instance.HideWindow("ConnectWindow");
        W2C_MAIL_SYSTEM_LIST msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MAIL_SYSTEM_LIST>(bytes);

        // Same append and prepend rule as the personal list, applied to the system list.
        if (msg.isNew == 0)
        {
            Singleton<GameData>.Instance.mailData.AddLastSysMailList(msg.mailList);
        }
        else if (msg.isNew == 1)
        {
            Singleton<GameData>.Instance.mailData.AddFirstSysMailList(msg.mailList);
        }
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMailList);
    }



    /// <summary>
    /// The _Pre requests send refresh 1 and show no waiting window, because NewMailHandel calls
    /// them in the background. The _Last requests show ConnectWindow, which the list handlers hide.
    /// </summary>
    public void ReqSysMailList_Pre(int limID)
    {
        RequestMailList(1, 1, limID);
    }

    public void ReqSysMailList_Last(int limID)
    {
        Singleton<UIManager>.Instance.ShowWindow("ConnectWindow");
        RequestMailList(1, 0, limID);
    }

    public void ReqPerMailList_Pre(int limID)
    {
        RequestMailList(0, 1, limID);
    }

    public void ReqPerMailList_Last(int limID)
    {
        Singleton<UIManager>.Instance.ShowWindow("ConnectWindow");
        RequestMailList(0, 0, limID);
    }



    /// <summary>
    /// limID is the boundary mail id the page is requested from; callers pass 0 when the local list
    /// is empty.
    /// </summary>
    public void RequestMailList(int type, int refresh, int limID)
    {
        C2W_MAIL_REQUEST msg = new C2W_MAIL_REQUEST();
        msg.curLimId = limID;
        msg.refresh = (byte)refresh;
        msg.type = (byte)type;
        Network.Instance.GetMsgSender().Send<C2W_MAIL_REQUEST>(msg);

    }           /* 请求邮箱。刷新标志 0：向后刷新 1：向前刷新  当前类型 0:个人邮件 1:系统邮件  */



    /// <summary>
    /// The mail is marked read locally right after the request, without waiting for a server reply,
    /// and the tip is then recomputed.
    /// </summary>
    public void RequestReadPerMail(INFO_MAIL_PERSONAL mail)
    {
        RequestReadMail(mail.mailId, mail.mailType);
        Singleton<GameData>.Instance.mailData.ChangePermailStaue(mail, (byte)E_MailPermStatus.READED);
        CheckMailFuncTips();

    }

    public void RequestReadSysMail(INFO_MAIL_SYSTEM mail)
    {
        RequestReadMail(mail.mailId, mail.mailType);

        Singleton<GameData>.Instance.mailData.ChangeSysmailStaue(mail, (byte)E_MailSysStatus.READED);
        CheckMailFuncTips();
    }

    public void RequestReadMail(int mailid, byte type)
    {
        C2W_MAIL_READ msg = new C2W_MAIL_READ();
        msg.mailId = mailid;
        msg.type = type;
        Network.Instance.GetMsgSender().Send<C2W_MAIL_READ>(msg);

    }           /* 读取指定邮件(客户端打开一封新邮件的时候请求) */

    /// <summary>
    /// The mail is removed locally right after the delete is sent. When 8 or fewer remain, the next
    /// page past the last remaining mail is requested, or from id 0 if the list is now empty. For
    /// example, deleting one mail from 9 leaves 8 and triggers a fetch.
    /// </summary>
    public void RequestDeleteSysMail(INFO_MAIL_SYSTEM mail)
    {
        RequestDeleteMail(mail.mailId, mail.mailType);

        Singleton<GameData>.Instance.mailData.SysMailList.Remove(mail);
        if (Singleton<GameData>.Instance.mailData.SysMailList.Count <= 8)
        {
            if (Singleton<GameData>.Instance.mailData.SysMailList.Count == 0)
            {
                ReqSysMailList_Last(0);
            }
            else
            {
                INFO_MAIL_SYSTEM sysmail = Singleton<GameData>.Instance.mailData.SysMailList.Last.Value as INFO_MAIL_SYSTEM;
                ReqSysMailList_Last(sysmail.mailId);
            }
        }

    }

    /// <summary>
    /// Same local removal and refill rule as RequestDeleteSysMail, applied to the personal list.
    /// </summary>
    public void RequestDeletePerMail(INFO_MAIL_PERSONAL mail)
    {
        RequestDeleteMail(mail.mailId, mail.mailType);

        Singleton<GameData>.Instance.mailData.PerMailList.Remove(mail);
        if (Singleton<GameData>.Instance.mailData.PerMailList.Count <= 8)
        {
            if (Singleton<GameData>.Instance.mailData.PerMailList.Count == 0)
            {
                ReqPerMailList_Last(0);
            }
            else
            {
                INFO_MAIL_PERSONAL permail = Singleton<GameData>.Instance.mailData.PerMailList.Last.Value as INFO_MAIL_PERSONAL;
                ReqPerMailList_Last(permail.mailId);
            }
        }
    }

    public void RequestDeleteMail(int id, int type)
    {
        C2W_MAIL_DELETE msg = new C2W_MAIL_DELETE();
        msg.mailId = id;
        msg.type = (byte)type;
        Network.Instance.GetMsgSender().Send<C2W_MAIL_DELETE>(msg);

    }          /* 删除指定邮件 */

    /// <summary>
    /// Claims the attachments of one system mail. The reply arrives through OPResultHandel, which
    /// hides the waiting window.
    /// </summary>
    public void RequestGetAttachments(INFO_MAIL_SYSTEM mail)
    {
        Singleton<UIManager>.Instance.ShowWindow("ConnectWindow");
        C2W_MAIL_GETATTACHMENTS msg = new C2W_MAIL_GETATTACHMENTS() { mailId = mail.mailId };
        Network.Instance.GetMsgSender().Send<C2W_MAIL_GETATTACHMENTS>(msg);

        // Marked as claimed before the server answers; the OP result handler then updates status
        // again on success, or shows an error tip and marks the mail read again.
        Singleton<GameData>.Instance.mailData.ChangeSysmailStaue(mail, (byte)E_MailSysStatus.GETED);
        CheckMailFuncTips();


    } //提取附件

    /// <summary>
    /// Only sends the message; this class handles no reply to it.
    /// </summary>
    public void ReqSendMail(string Name, string Content)
    {
         C2W_MAIL_SEND msg = new C2W_MAIL_SEND();
         msg.content = Content;
         msg.toName = Name;
         Network.Instance.GetMsgSender().Send<C2W_MAIL_SEND>(msg);

    }          /* 发送邮件 */

    /// <summary>
    /// Claims all attachments in one request. GetAllAttsHandel handles the reply, updates local
    /// state and hides the window.
    /// </summary>
    public void ReqGetAllAtt()
    {
        Singleton<UIManager>.Instance.ShowWindow("ConnectWindow");
        C2W_MAIL_GETATTACHS_ON_ONECLICK msg = new C2W_MAIL_GETATTACHS_ON_ONECLICK();
        Network.Instance.GetMsgSender().Send<C2W_MAIL_GETATTACHS_ON_ONECLICK>(msg);

    }

    private void CheckMailFuncTips()
    {
        // The tip is on when the personal and system unread counts add up to more than zero; for
        // example 0 personal and 2 system gives true.
        bool isOpenMail = Singleton<GameData>.Instance.mailData.unreadperMail + Singleton<GameData>.Instance.mailData.unreadSysMail > 0;
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, funcEnum.Mail, isOpenMail);
    }






    /// <summary>
    /// Left empty because message registration happens in the constructor.
    /// </summary>
    public void Init()
    {


    }
}
