/*
 * Keeps the client's copy of server activities and check-in state. The constructor registers
 * handlers for message ids 4088 to 4090, so the singleton must exist before any reply arrives. The
 * send methods start each request. The matching Recv methods rebuild the local data and raise an
 * EventManager event so the UI can refresh. Both check-in replies, for a query and for an action,
 * write into the one shared checkInfo object.
 */
using System.Collections.Generic;
using LanveTo;
using UnityEngine;

public class ActivityLogic : Singleton<ActivityLogic>
{
    /// <summary>
    /// Holds every activity from the latest reply, in reply order. The top and bottom lists below
    /// hold references to these same ActivityData objects.
    /// </summary>
    public List<ActivityData> activityDataList = new List<ActivityData>();
    public List<ActivityData> topActivityDataList = new List<ActivityData>();
    public List<ActivityData> bottomActivityDataList = new List<ActivityData>();

    /// <summary>
    /// Stays null until the first check-in reply, from either 4089 or 4090, creates it.
    /// </summary>
    public CheckInfo checkInfo;

    public ActivityLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4088, RecvActivityCallback);//收到获得活动列表
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4089, RecvCheckGetCallback);//收到获得签到信息
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4090, RecvCheckDoCallback);//收到签到操作
    }

    /// <summary>
    /// The body is empty. Reaching it through Instance is enough to run the constructor and
    /// register the three handlers.
    /// </summary>
    public void Init()
    {
        
    }

    #region 开服活动
    public void SendActivity()
    {
        C2W_ACTIVITY activity = new C2W_ACTIVITY();
        Network.Instance.GetMsgSender().Send(activity);

        Debug.Log("zz send activity");
    }

    public void RecvActivityCallback(ByteArray bytes)
    {
        W2C_ACTIVITY newActivityInfo = Network.Instance.GetMsgReciever().RecvMsg<W2C_ACTIVITY>(bytes);

        Debug.Log("zz recv activity");

        // All three lists are cleared together, so a reply never leaves entries from an earlier
        // reply mixed in.
        activityDataList.Clear();
        topActivityDataList.Clear();
        bottomActivityDataList.Clear();

        for (int i = 0; i < newActivityInfo.activies.Count; i++)
        {
            ActivityData activityInfo = new ActivityData();
            activityInfo.InitData(newActivityInfo.activies[i]);
            activityDataList.Add(activityInfo);

            // Position type 1 goes to the top list and 2 to the bottom list. Any other value, e.g.
            // 0, stays only in activityDataList.
            if (activityInfo.iPositionType == 1)
            {
                topActivityDataList.Add(activityInfo);
            }
            else if (activityInfo.iPositionType == 2)
            {
                bottomActivityDataList.Add(activityInfo);
            }
        }

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateActivity);
    }
    #endregion

    #region 签到活动
    public void SendCheckGet()
    {
        C2W_CHECKIN_GET checkin = new C2W_CHECKIN_GET();
        Network.Instance.GetMsgSender().Send(checkin);

        Debug.Log("zz send check get");
    }

    public void RecvCheckGetCallback(ByteArray bytes)
    {
        W2C_CHECKIN_GET newCheckInfo = Network.Instance.GetMsgReciever().RecvMsg<W2C_CHECKIN_GET>(bytes);

        Debug.Log("zz recv check get");

        // On later replies the existing object is reinitialised rather than replaced.
        if (checkInfo == null)
        {
            checkInfo = new CheckInfo();
            checkInfo.InitData(newCheckInfo.checkInInfo);
        }
        else
        {
            checkInfo.InitData(newCheckInfo.checkInInfo);
        }

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateCheckIn);
    }

    /// <summary>
    /// type is copied into opType unchanged. The reply comes back on 4090 to RecvCheckDoCallback.
    /// </summary>
    public void SendCheckDo(byte type)
    {
        C2W_CHECKIN_DO checkin = new C2W_CHECKIN_DO();
        checkin.opType = type;
        Network.Instance.GetMsgSender().Send(checkin);

        Debug.Log("zz send check do");
    }

    /// <summary>
    /// Uses the same create-or-reinitialise path as RecvCheckGetCallback and raises the same
    /// UpdateCheckIn event.
    /// </summary>
    public void RecvCheckDoCallback(ByteArray bytes)
    {
        W2C_CHECKIN_DO newCheckInfo = Network.Instance.GetMsgReciever().RecvMsg<W2C_CHECKIN_DO>(bytes);

        Debug.Log("zz recv check do");

        if (checkInfo == null)
        {
            checkInfo = new CheckInfo();
            checkInfo.InitData(newCheckInfo.checkInInfo);
        }
        else
        {
            checkInfo.InitData(newCheckInfo.checkInInfo);
        }

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateCheckIn);
    }
    #endregion
}
