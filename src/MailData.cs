using System.Collections.Generic;
using LanveTo;

/// <summary>
/// 邮件数据: the system and personal mail pages loaded so far (newest first, as LinkedList
/// nodes the wrap panels walk), the unread counts behind the mail tip, the personal mail total and
/// what the write panel is opened with. Mail status: 0 unread, 1 read, 2 attachments taken.
/// </summary>
public class MailData
{
    private const byte StatusUnread = 0;
    private const byte StatusGeted = (byte)E_MailSysStatus.GETED;

    public LinkedList<object> SysMailList = new LinkedList<object>();
    public LinkedList<object> PerMailList = new LinkedList<object>();

    public WriteMailInfo writeMailInfo = new WriteMailInfo();

    public int unreadSysMail;
    public int unreadperMail;

    /// <summary>
    /// The number of personal mails the server holds for the player (shown out of 50).
    /// </summary>
    public int PersonalmailCount;

    public MailData()
    {
    }

    public void InitPersonalMailCount(int count)
    {
        PersonalmailCount = count;
    }

    /// <summary>
    /// A NEW_COME notice carries the mails that just arrived and adds to the unread counts; any
    /// other notice carries the unread totals.
    /// </summary>
    public void UpdateUnreadMailCount(W2C_MAIL_NEWMAIL msg)
    {
        if (msg.nType == (byte)W2C_MAIL_NEWMAIL.Type.NEW_COME)
        {
            unreadSysMail += msg.sysCnt;
            unreadperMail += msg.personalCnt;
        }
        else
        {
            unreadSysMail = msg.sysCnt;
            unreadperMail = msg.personalCnt;
        }
    }

    /// <summary>
    /// Older mails (a page after the last one held) go to the tail, in the order sent.
    /// </summary>
    public void AddLastSysMailList(List<INFO_MAIL_SYSTEM> list)
    {
        foreach (INFO_MAIL_SYSTEM mail in list)
        {
            RemoveSysMail(mail.mailId);
            SysMailList.AddLast(mail);
        }
    }

    /// <summary>
    /// Newer mails go to the head; the list is sent newest first, so it is added back to front.
    /// </summary>
    public void AddFirstSysMailList(List<INFO_MAIL_SYSTEM> list)
    {
        for (int i = list.Count - 1; i >= 0; i--)
        {
            RemoveSysMail(list[i].mailId);
            SysMailList.AddFirst(list[i]);
        }
    }

    public void AddLastPerMailList(List<INFO_MAIL_PERSONAL> list)
    {
        foreach (INFO_MAIL_PERSONAL mail in list)
        {
            RemovePerMail(mail.mailId);
            PerMailList.AddLast(mail);
        }
    }

    public void AddFirstPerMailList(List<INFO_MAIL_PERSONAL> list)
    {
        for (int i = list.Count - 1; i >= 0; i--)
        {
            RemovePerMail(list[i].mailId);
            PerMailList.AddFirst(list[i]);
        }
    }

    /// <summary>
    /// Leaving the unread state takes the mail off the unread count.
    /// </summary>
    public void ChangeSysmailStaue(INFO_MAIL_SYSTEM mail, byte status)
    {
        if (mail.status == StatusUnread && status != StatusUnread && unreadSysMail > 0)
        {
            unreadSysMail--;
        }
        mail.status = status;
    }

    public void ChangePermailStaue(INFO_MAIL_PERSONAL mail, byte status)
    {
        if (mail.status == StatusUnread && status != StatusUnread && unreadperMail > 0)
        {
            unreadperMail--;
        }
        mail.status = status;
    }

    /// <summary>
    /// The server answered a claim of this mail's attachments: taken, or refused and back to read.
    /// </summary>
    public void UpdateSysMailStatus(int mailId, byte status)
    {
        INFO_MAIL_SYSTEM mail = FindSysMail(mailId);
        if (mail != null)
        {
            ChangeSysmailStaue(mail, status);
        }
    }

    /// <summary>
    /// After a one-click claim every held system mail with attachments is marked as taken.
    /// </summary>
    public void GetAllAttAndChangeStatue()
    {
        foreach (INFO_MAIL_SYSTEM mail in SysMailList)
        {
            if (mail.attachments.Count > 0 && mail.status != StatusGeted)
            {
                ChangeSysmailStaue(mail, StatusGeted);
            }
        }
    }

    /// <summary>
    /// Text of a mail sent as "textId" or "textId#arg|arg": the language text with its arguments,
    /// where an argument that is itself a text id is shown as that text. Text that is not an id
    /// is shown as it is.
    /// </summary>
    public static string Pare(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return string.Empty;
        }
        string[] parts = str.Split('#');
        object[] args = new object[0];
        if (parts.Length > 1 && parts[1].Length > 0)
        {
            string[] argIds = parts[1].Split('|');
            args = new object[argIds.Length];
            for (int i = 0; i < argIds.Length; i++)
            {
                string text = LanguageRead.TextById(argIds[i]);
                args[i] = string.IsNullOrEmpty(text) ? argIds[i] : text;
            }
        }
        string result = LanguageRead.TextById(parts[0], args);
        return string.IsNullOrEmpty(result) ? str : result;
    }

    private INFO_MAIL_SYSTEM FindSysMail(int mailId)
    {
        foreach (INFO_MAIL_SYSTEM mail in SysMailList)
        {
            if (mail.mailId == mailId)
            {
                return mail;
            }
        }
        return null;
    }

    private void RemoveSysMail(int mailId)
    {
        INFO_MAIL_SYSTEM mail = FindSysMail(mailId);
        if (mail != null)
        {
            SysMailList.Remove(mail);
        }
    }

    private void RemovePerMail(int mailId)
    {
        foreach (INFO_MAIL_PERSONAL mail in PerMailList)
        {
            if (mail.mailId == mailId)
            {
                PerMailList.Remove(mail);
                return;
            }
        }
    }
}
