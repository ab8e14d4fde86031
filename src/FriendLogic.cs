/*
 * Keeps the friend list and the pending-request list in step with the server. Full lists arrive as
 * W2C_FRIEND_LIST and W2C_FRIEND_REQ_LIST and are stored whole with SaveMsg. Single-entry pushes
 * read the stored lists back through GameData.GetMsg and edit them in place. Each change raises
 * UpdateFriendList or UpdateFriendRequest. Because UpdateRequestHint listens for
 * UpdateFriendRequest, every request-list change also refreshes the friend tip. The Req methods
 * only send, and nothing local changes until a reply or push arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using LanveTo;

/// <summary>
/// 好友逻辑
/// </summary>
public class FriendLogic : Singleton<FriendLogic> {

    public FriendLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSG_ID.MSG_W2C_FRIEND_LIST, OnRespFriendList);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSG_ID.MSG_W2C_FRIEND_REQ_LIST, OnRespFriendReqList);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSG_ID.MSG_W2C_FRIEND_SINGLE_INFO, OnRecvSingleFriendInfo);
        

        // Subscribing here means the request hint is recalculated whenever any handler raises
        // UpdateFriendRequest.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateFriendRequest, UpdateRequestHint);
    }


    //刷新好友请求红点
    void UpdateRequestHint(params object[] param)
    {
        // The tip shows only when a request list has been stored and has at least one entry. A
        // list that has not arrived yet counts as empty and hides the tip.
        W2C_FRIEND_REQ_LIST Agrees = GameData.GetMsg<W2C_FRIEND_REQ_LIST>();
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, funcEnum.Friend, Agrees != null && Agrees.list.Count > 0);
    }

    /// <summary>
    /// op selects the change. 1 adds a pending request, 2 moves an accepted player from the request
    /// list to the friend list, and 3 removes a friend. Any other op is ignored. If a list has not
    /// been received yet, the change to that list is dropped.
    /// </summary>
    void OnRecvSingleFriendInfo(ByteArray bytes)
    {
        W2C_FRIEND_SINGLE_INFO rev = Network.Instance.GetMsgReciever().RecvMsg<W2C_FRIEND_SINGLE_INFO>(bytes);

        if (rev.op == 1)
        {

            W2C_FRIEND_REQ_LIST reqs = GameData.GetMsg<W2C_FRIEND_REQ_LIST>();

            if (reqs != null)
            {
                List<INFO_FRIEND_ITEM> Agrees = reqs.list;

                for (int i = 0; i < Agrees.Count; i++)
                {
                    // A request from a pid already pending returns early, so neither a duplicate
                    // entry is added nor an event raised.
                    if (Agrees[i].pid == rev.info.pid) return;
                }

                Agrees.Add(rev.info);

                Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateFriendRequest);
            }

        }
        else if (rev.op == 2)
        {
            W2C_FRIEND_LIST friends = GameData.GetMsg<W2C_FRIEND_LIST>();
            if (friends != null)
            {
                friends.list.Add(rev.info);
                Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateFriendList);
            }

            // Only the first entry with a matching pid is removed. The event is raised even when
            // no entry matched.
            W2C_FRIEND_REQ_LIST reqs = GameData.GetMsg<W2C_FRIEND_REQ_LIST>();
            if (reqs != null)
            {
                List<INFO_FRIEND_ITEM> Agrees = reqs.list;

                for (int i = 0; i < Agrees.Count; i++)
                {
                    if (Agrees[i].pid == rev.info.pid)
                    {
                        Agrees.RemoveAt(i);
                        break;
                    }
                }

                Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateFriendRequest);
            }
        }
        else if (rev.op == 3)
        {
            W2C_FRIEND_LIST friends = GameData.GetMsg<W2C_FRIEND_LIST>();

            if (friends != null)
            {
                List<INFO_FRIEND_ITEM> Agrees = friends.list;

                // Breaking right after RemoveAt stops the loop before shifted indexes are visited.
                // Only one entry is removed.
                for (int i = 0; i < Agrees.Count; i++)
                {
                    if (Agrees[i].pid == rev.info.pid)
                    {
                        Agrees.RemoveAt(i);
                        break;
                    }
                }

                Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateFriendList);
            }
        }
    }

    /// <summary>
    /// 获取好友列表回调
    /// </summary>
    /// <param name="bytes"></param>
    void OnRespFriendList(ByteArray bytes)
    {
        // The stored friend list is replaced as a whole, so entries edited in place by earlier
        // pushes are overwritten.
        Network.Instance.GetMsgReciever().SaveMsg<W2C_FRIEND_LIST>(bytes);


        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateFriendList);
    }


    /// <summary>
    /// 获取好友请求列表回调
    /// </summary>
    /// <param name="bytes"></param>
    void OnRespFriendReqList(ByteArray bytes)
    {
        // The stored request list is replaced as a whole. The event that follows also refreshes
        // the red-dot tip.
        Network.Instance.GetMsgReciever().SaveMsg<W2C_FRIEND_REQ_LIST>(bytes);

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateFriendRequest);
    }

    /// <summary>
    /// 请求好友列表
    /// </summary>
    public void ReqFriendList()
    {
        C2W_FRIEND_LIST send = new C2W_FRIEND_LIST();
        Network.Instance.GetMsgSender().Send<C2W_FRIEND_LIST>(send);
    }

    /// <summary>
    /// 请求好友请求列表
    /// </summary>
    public void ReqFriendReqList()
    {
        C2W_FRIEND_REQ_LIST send = new C2W_FRIEND_REQ_LIST();
        Network.Instance.GetMsgSender().Send<C2W_FRIEND_REQ_LIST>(send);
    }

    /// <summary>
    /// 请求添加一个好友
    /// </summary>
    /// <param name="playerId"></param>
    public void ReqFriendRequest(int playerId)
    {
        C2W_FRIEND_REQUEST send = new C2W_FRIEND_REQUEST();
        send.pid = playerId;
        Network.Instance.GetMsgSender().Send<C2W_FRIEND_REQUEST>(send);
    }

    /// <summary>
    /// 同意一个好友请求
    /// </summary>
    /// <param name="playerId"></param>
    public void ReqFriendAccept(int playerId)
    {
        C2W_FRIEND_ACCEPT send = new C2W_FRIEND_ACCEPT();
        send.pid = playerId;
        Network.Instance.GetMsgSender().Send<C2W_FRIEND_ACCEPT>(send);
    }

    /// <summary>
    /// 好友解除关系
    /// </summary>
    /// <param name="playerList"></param>
    public void ReqFriendDelete(List<int> playerList)
    {
        // Every id in the list goes in one message.
        C2W_FRIEND_DELETE send = new C2W_FRIEND_DELETE();
        send.pid = playerList;
        Network.Instance.GetMsgSender().Send<C2W_FRIEND_DELETE>(send);
    }

    /// <summary>
    /// 拒绝好友请求
    /// </summary>
    public void ReqFriendClearReqs()
    {
        // The message carries no player id.
        C2W_FRIEND_CLEAR_REQS send = new C2W_FRIEND_CLEAR_REQS();
        Network.Instance.GetMsgSender().Send<C2W_FRIEND_CLEAR_REQS>(send);
    }
}
