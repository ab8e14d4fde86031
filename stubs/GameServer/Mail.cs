// Stand-in for the game server: mail. A role's system mails (with attachments) and personal mails
// are kept newest first and sent in pages; claimed attachments go to the role through Role.Give;
// a personal mail is put in the recipient's box and announced to it (W2C_MAIL_NEWMAIL) while it is
// logged in. Status: 0 unread, 1 read, 2 attachments taken. A system mail's time is the seconds it
// has left (the client shows days), a personal mail's the time it was sent.
using System;
using System.Collections.Generic;
using System.Linq;
using LanveTo;

namespace GameServer
{
    public partial class Role
    {
        public readonly List<INFO_MAIL_SYSTEM> SystemMails = new List<INFO_MAIL_SYSTEM>();
        public readonly List<INFO_MAIL_PERSONAL> PersonalMails = new List<INFO_MAIL_PERSONAL>();
    }

    public static class Mail
    {
        const int PageSize = 4;
        /// <summary>The result code for a mail with nothing to claim; the client shows the text "err" + code.</summary>
        const byte NothingToClaim = 6;
        const byte Personal = 0;
        const byte System = 1;

        /// <summary>The seeded system mails, oldest first: title, content (isMultiLan 1: text ids,
        /// the content's arguments after '#'), attachments (item id, count).</summary>
        static readonly (string Title, string Content, byte MultiLan, int[] Items)[] s_seeded =
        {
            ("mailTitle1001", "mailContent1001#{0}", 1, new[] { 1, 5000, 10003, 2 }),
            ("Daily supplies", "Your daily supplies have arrived.", 0, new[] { 10004, 3 }),
            ("Gem gift", "A gem to adorn your gear.", 0, new[] { 10041, 2, 10044, 1 }),
            ("Forge materials", "Materials for the forge.", 0, new[] { 10031, 5 }),
            ("mailTitle1003", "mailContent1003#", 1, new[] { 2, 100 }),
            ("Server notice", "The server was updated. Have fun!", 0, new int[0]),
            ("Star stones", "Stones for your mercenaries.", 0, new[] { 10033, 3 }),
            ("Soul stones", "Stones for your souls.", 0, new[] { 10085, 5 }),
            ("Elite tickets", "Tickets for the elite stages.", 0, new[] { 10021, 2 }),
            ("mailTitle1002", "mailContent1002#12", 1, new[] { 3, 200, 10087, 5 }),
        };

        [Seed]
        static void Seed(World world, Role role)
        {
            foreach ((string title, string content, byte multiLan, int[] items) in s_seeded)
            {
                INFO_MAIL_SYSTEM mail = new INFO_MAIL_SYSTEM
                {
                    content = string.Format(content, role.Name), isMultiLan = multiLan, mailId = world.NextId(), mailType = System,
                    time = 30 * 86400, title = title
                };
                for (int i = 0; i < items.Length; i += 2)
                {
                    mail.attachments.Add(new INFO_MAIL_ATTACHMENTS { itemCnt = items[i + 1], itemId = (short)items[i] });
                }
                role.SystemMails.Insert(0, mail);
            }
        }

        [Entry(Order = 50)]
        static void Enter(Session session)
        {
            Role role = session.Role;
            session.Send(new W2C_MAIL_NEWMAIL
            {
                personalCnt = role.PersonalMails.Count(m => m.status == 0), sysCnt = role.SystemMails.Count(m => m.status == 0)
            });
            session.Send(new W2C_MAIL_PERSONAL_MAIL_SUM { sum = role.PersonalMails.Count });
        }

        public static int Now()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        public static void Put(World world, Role from, Role to, string content, int time)
        {
            to.PersonalMails.Insert(0, new INFO_MAIL_PERSONAL
            {
                career = from.Career, content = content, fromName = from.Name, lv = from.Lv, mailId = world.NextId(),
                mailType = Personal, sex = from.Sex, time = time
            });
        }

        /// <summary>refresh 0: the page older than limId (the newest page for 0); 1: every mail newer than limId.</summary>
        static List<T> Page<T>(List<T> mails, Func<T, int> id, byte refresh, int limId)
        {
            if (refresh == 1)
            {
                return mails.Where(m => id(m) > limId).ToList();
            }
            return mails.Where(m => limId == 0 || id(m) < limId).Take(PageSize).ToList();
        }

        [Request]
        static void List(Session session, C2W_MAIL_REQUEST request)
        {
            Role role = session.Role;
            if (request.type == System)
            {
                session.Send(new W2C_MAIL_SYSTEM_LIST { isNew = request.refresh, mailList = Page(role.SystemMails, m => m.mailId, request.refresh, request.curLimId) });
            }
            else
            {
                session.Send(new W2C_MAIL_PERSONAL_MAIL_SUM { sum = role.PersonalMails.Count });
                session.Send(new W2C_MAIL_PERSONAL_LIST { isNew = request.refresh, mailList = Page(role.PersonalMails, m => m.mailId, request.refresh, request.curLimId) });
            }
        }

        [Request]
        static void Read(Session session, C2W_MAIL_READ request)
        {
            INFO_MAIL_SYSTEM sys = session.Role.SystemMails.FirstOrDefault(m => m.mailId == request.mailId);
            if (sys != null && sys.status == 0)
            {
                sys.status = 1;
            }
            INFO_MAIL_PERSONAL personal = session.Role.PersonalMails.FirstOrDefault(m => m.mailId == request.mailId);
            if (personal != null && personal.status == 0)
            {
                personal.status = 1;
            }
        }

        [Request]
        static void Delete(Session session, C2W_MAIL_DELETE request)
        {
            Role role = session.Role;
            role.SystemMails.RemoveAll(m => m.mailId == request.mailId);
            if (role.PersonalMails.RemoveAll(m => m.mailId == request.mailId) > 0)
            {
                session.Send(new W2C_MAIL_PERSONAL_MAIL_SUM { sum = role.PersonalMails.Count });
            }
        }

        /// <summary>Gives a mail's attachments once; false when there is nothing left to take.</summary>
        static bool Claim(Session session, INFO_MAIL_SYSTEM mail)
        {
            if (mail == null || mail.status == 2 || mail.attachments.Count == 0)
            {
                return false;
            }
            foreach (INFO_MAIL_ATTACHMENTS att in mail.attachments)
            {
                session.Role.Give(att.itemId, att.itemCnt);
            }
            mail.status = 2;
            return true;
        }

        [Request]
        static void GetAttachments(Session session, C2W_MAIL_GETATTACHMENTS request)
        {
            INFO_MAIL_SYSTEM mail = session.Role.SystemMails.FirstOrDefault(m => m.mailId == request.mailId);
            bool done = Claim(session, mail);
            session.Send(new W2C_MAIL_OP_RESULT { code = done ? (byte)0 : NothingToClaim, mailId = request.mailId });
        }

        [Request]
        static void GetAll(Session session, C2W_MAIL_GETATTACHS_ON_ONECLICK request)
        {
            List<INFO_MAIL_ATTACHMENTS> taken = new List<INFO_MAIL_ATTACHMENTS>();
            foreach (INFO_MAIL_SYSTEM mail in session.Role.SystemMails)
            {
                if (Claim(session, mail))
                {
                    taken.AddRange(mail.attachments);
                }
            }
            session.Send(new W2C_MAIL_ONECLICK_ATTACHMENTS { attachments = taken });
        }

        [Request]
        static void Send(Session session, C2W_MAIL_SEND request)
        {
            Role to = session.World.FindRole(request.toName);
            if (to == null || to == session.Role || string.IsNullOrEmpty(request.content))
            {
                return;
            }
            Put(session.World, session.Role, to, request.content, Now());
            to.Push(new W2C_MAIL_NEWMAIL { nType = (byte)W2C_MAIL_NEWMAIL.Type.NEW_COME, personalCnt = 1 });
        }
    }
}
