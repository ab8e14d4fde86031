/*
 * Sends chat messages with an optional list of attached equipment and stores each incoming chat
 * message (id 4065) in GameData.chatData. The constructor registers the handler, so Init only
 * forces the singleton to be built.
 */
using System.Collections.Generic;
using LanveTo;
using UnityEngine;

public class Chatlogic : Singleton<Chatlogic>
{
    public Chatlogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4065, ChatHandel);
    }
    
    void ChatHandel(ByteArray bytes)
    {
        W2C_CHAT chat = Network.Instance.GetMsgReciever().RecvMsg<W2C_CHAT>(bytes);
        Singleton<GameData>.Instance.chatData.AddChatMsg(chat);
    }

    /// <summary>
    /// type goes into ctype. The equip list is set on the message as given.
    /// </summary>
    public void SendMessage(byte type, string content, List<INFO_EQUIP> equip)
    {
        C2W_CHAT chat = new C2W_CHAT()
        {
            ctype = type,
            msg = content,
            equips = equip
        };
        Network.Instance.GetMsgSender().Send(chat);
    }

    public void Init()
    {
        
    }
}
