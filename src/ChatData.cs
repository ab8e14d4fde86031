/*
 * Buffers client-side chat state: a battle log capped at 200 lines, and two chat channels, one for
 * ctype 1 and one for every other ctype. Each channel has its own message, sender and
 * shared-equipment lists. AddChatMsg routes an incoming W2C_CHAT to a channel, and AddChat filters
 * masked senders and trims each list from the front. The chat panel is then told to refresh
 * through EventManager. Message index values keep rising once a list is full, so they act as
 * sequence numbers rather than positions.
 */
using UnityEngine;
using System.Collections.Generic;
using LanveTo;


public class ChatData
{
    public INFO_EQUIP SendChatEquip { get; private set; }

    #region Battle Message
    public int BattleMsgMaxCount = 200;
    public List<BattleMsg> ContentList = new List<BattleMsg>();

    public void SetSendEquip(INFO_EQUIP equip)
    {
        SendChatEquip = equip;
    }

    public void AddBattMsg(string text)
    {
        if (ContentList.Count >= BattleMsgMaxCount)
        {
            ContentList.RemoveAt(0);
        }
        int count = ContentList.Count;
        // Index equals list position until the list is nearly full, then continues from the last
        // index. With max 200, the 200th message gets 199. After that each add drops the oldest
        // entry first and takes last + 1, so the next message gets 200, then 201.
        int startIndex = count < BattleMsgMaxCount-1 ? count : ContentList[count - 1].index + 1;
        ContentList.Add(new BattleMsg() { MessageText = text,index = startIndex});
    }
    #endregion
    #region chat message
    public int ChatMaxCount = 100;
    public List<ChatMsg> ChatList_w = new List<ChatMsg>();
    public List<chatPlayer> ChatplayertList_w = new List<chatPlayer>();
    public List<INFO_EQUIP> chatEquipList_w = new List<INFO_EQUIP>();

    public List<ChatMsg> ChatList_g = new List<ChatMsg>();
    public List<chatPlayer> ChatplayertList_g = new List<chatPlayer>();
    public List<INFO_EQUIP> chatEquipList_g = new List<INFO_EQUIP>();

    List<int> maskUserId = new List<int>();

    public void AddChatMsg(W2C_CHAT msg)
    {
        if (msg.ctype == 1)//public chat
        {
            AddChat(ChatList_w, ChatplayertList_w,chatEquipList_w, msg);
        }
        else 
        {
            AddChat(ChatList_g, ChatplayertList_g, chatEquipList_g, msg);
        }
        // The event fires even when AddChat dropped a masked sender's message.
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateChatPanel, (ChatType)msg.ctype);
    }

    void AddChat(List<ChatMsg> chatlist,List<chatPlayer> playerlist,List<INFO_EQUIP> equiplist ,W2C_CHAT msg)
    {
        for (int i = 0; i < maskUserId.Count;i++)
        {
            if (msg.accId == maskUserId[i])
                return;
        }

        // The local player is never recorded as a chat sender. Other senders are added once each,
        // keeping at most 10 with the oldest dropped.
        if (msg.accId != Singleton<GameData>.Instance.playerData.iAccId)
        {
            if (!playerlist.R2Container(c => { return c.playerID == msg.accId; }))
            {
                if (playerlist.Count >= 10)
                {
                    playerlist.RemoveAt(0);
                }
                playerlist.Add(new chatPlayer() { playerID = msg.accId, caceer = msg.heroId, Name = msg.roleName,sex = msg.sex,lv = msg.lv });
            }
        }

        // Only the first attached equipment of each message is kept, again capped at 10.
        if (msg.equips.Count > 0)
        {

            if (equiplist.Count >= 10)
            {
                equiplist.RemoveAt(0);
            }
            equiplist.Add(msg.equips[0]);
            
        }

        if (chatlist.Count >= ChatMaxCount)
        {
            chatlist.RemoveAt(0);
        }
        int count = chatlist.Count;
        int startIndex = count < ChatMaxCount-1 ? count : chatlist[count - 1].index+1;
        chatlist.Add(new ChatMsg() { index = startIndex,Name = msg.roleName,titleId = msg.titleId,sex = msg.sex, Value = msg.msg });
    }

    /// <summary>
    /// set black list uesr
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="set"></param>
    public void SetMaskUserId(int userId, bool set)
    {
        // An id added twice is stored twice, and one unset call removes only one copy.
        if (set)
            maskUserId.Add(userId);
        else
            maskUserId.Remove(userId);
    }

    public bool GetMaskUserById(int id)
    {
       for (int i = 0; i < maskUserId.Count; i++)
        {
            if (maskUserId[i] == id)
                return true;
        }
       return false;
    }
    #endregion

}

public class BattleMsg
{
    public int index;
    public string MessageText;
}

public class ChatMsg
{
    public int index;
    public string guild;
    public int titleId;
    public int sex;
    public string Name;
    public string Value;
    public string Time;
}

public class chatPlayer
{
    public int playerID;
    public int caceer;
    public int sex;
    public int lv;
    public string Name;
}

public class ChatEquip
{
    public int itemID;
    public int[] Gems;
    public int strengthLv;
}
