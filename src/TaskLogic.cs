/*
 * Handles daily, liveness and growth tasks: sends task info and reward claim requests, and on each
 * reply loads task lists into GameData's task data, reruns CheckReward and redraws TaskWindow if
 * UIManager returns one. A common icon atlas is loaded in the constructor and stored when its
 * callback runs. Daily replies fill daily tasks, liveness tasks and the liveness value together;
 * liveness reward replies replace only the liveness tasks, while growth info and growth reward
 * replies both rebuild the growth tasks.
 */
using LanveTo;
using LitJson;
using UnityEngine;
using ProtoBuf;

public class TaskLogic : Singleton<TaskLogic>
{
    #region 数据定义
    private string _commonIconPath = "Textures/Common/Common.prefab";
    /// <summary>
    /// Stays null until LoadedPackAltasRes runs with the loaded object.
    /// </summary>
    public UIAtlas _commonIcons;

    #endregion

    #region 数据接收处理
    public TaskLogic()
    {

        // Each reply type is bound to its handler here; the Send methods below rely on these
        // bindings for their answers.
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4092, RecvDailyTask);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4093, RecvLivenessTaskReward);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4094, RecvGrowthTask);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4095, RecvGrowthTaskReward);
        Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>(_commonIconPath, LoadedPackAltasRes);

    }


    public void LoadedPackAltasRes(GameObject obj)
    {
        _commonIcons = obj.GetComponent<UIAtlas>();
    }
    #endregion

    #region 发送网络消息

    //请求日常任务
    public void SendDailyTaskInfo()
    {
        // The reply arrives in RecvDailyTask.
        C2W_DAILY_TASK msg = new C2W_DAILY_TASK();
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("----------------   send SendDailyTaskInfo  ---------------");

    }
    /// <summary>
    /// 收到日常任务信息
    /// </summary>
    /// <param name="bytes"></param>
    public void RecvDailyTask(ByteArray bytes)
    {
        W2C_DAILY_TASK msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_DAILY_TASK>(bytes);
        Debug.Log("--------------------  RecvDailyTask  ------------------");

        // All three parts are stored before CheckReward, so the reward check sees this message's
        // data, and the window is redrawn last.
        Singleton<GameData>.Instance.taskData.InitDailyData(msg.taskDaily);
        Singleton<GameData>.Instance.taskData.InitLiveness(msg.taskLiveness);
        Singleton<GameData>.Instance.taskData.SetLivenessValue(msg.liveness);
        Singleton<GameData>.Instance.taskData.CheckReward();
        TaskWindow window = Singleton<UIManager>.Instance.getWindow<TaskWindow>();

        // The window is redrawn only when getWindow returns one.
        if (window != null)
            window.UpdateTask();
    }

    //请求成长任务
    public void SendGrowthTaskInfo()
    {
        C2W_GROWTH_TASK msg = new C2W_GROWTH_TASK();
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("----------------   send SendGrowthTaskInfo  ---------------");

    }
    /// <summary>
    /// 收到成长任务信息
    /// </summary>
    /// <param name="bytes"></param>
    public void RecvGrowthTask(ByteArray bytes)
    {
        W2C_GROWTH_TASK msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_GROWTH_TASK>(bytes);
        Debug.Log("--------------------  RecvDailyTask  ------------------");
        // Only growth task info is replaced; daily and liveness data stay as they were.
        Singleton<GameData>.Instance.taskData.InitGrowthTaskInfo(msg.taskGrowth);
        Singleton<GameData>.Instance.taskData.CheckReward();
        TaskWindow window = Singleton<UIManager>.Instance.getWindow<TaskWindow>();

        if (window != null)
            window.UpdateTask();
    }

    //请求活跃度领奖
    public void SendGetLivenessTaskReward(short taskID)
    {
        C2W_LIVENESS_TASK_REWARD msg = new C2W_LIVENESS_TASK_REWARD();
        msg.taskId = taskID;
        Network.Instance.GetMsgSender().Send(msg);
        // CheckReward runs right after sending, before any reply, so it sees the data as it
        // stands; RecvLivenessTaskReward runs it again once the new liveness tasks are stored.
        Singleton<GameData>.Instance.taskData.CheckReward();
        Debug.Log("----------------   send SendGetLivenessTaskReward  ---------------");
    }
    /// <summary>
    /// 收到领取活跃度任务奖励
    /// </summary>
    /// <param name="bytes"></param>
    public void RecvLivenessTaskReward(ByteArray bytes)
    {
        W2C_LIVENESS_TASK_REWARD msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_LIVENESS_TASK_REWARD>(bytes);
        Debug.Log("--------------------  RecvLivenessTaskReward  ------------------");
        // Only the liveness task list is replaced; the liveness value is not updated by this
        // reply.
        Singleton<GameData>.Instance.taskData.InitLiveness(msg.taskLiveness);
        Singleton<GameData>.Instance.taskData.CheckReward();
        TaskWindow window = Singleton<UIManager>.Instance.getWindow<TaskWindow>();

        if (window != null)
            window.UpdateTask();
    }

    //请求成长度任务领奖
    public void SendGetGrowthTaskReward(short taskID)
    {
        // Unlike the liveness claim, no CheckReward runs at send time; it runs when
        // RecvGrowthTaskReward handles the reply.
        C2W_GROWTH_TASK_REWARD msg = new C2W_GROWTH_TASK_REWARD();
        msg.taskId = taskID;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("----------------   send SendGetGrowthTaskReward  ---------------");

    }
    /// <summary>
    /// 收到领取成长度任务奖励
    /// </summary>
    /// <param name="bytes"></param>
    public void RecvGrowthTaskReward(ByteArray bytes)
    {
        W2C_GROWTH_TASK_REWARD msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_GROWTH_TASK_REWARD>(bytes);
        Debug.Log("--------------------  RecvGrowthTaskReward  ------------------");
        // Growth tasks are rebuilt from the reply's taskGrowth exactly as RecvGrowthTask does,
        // then rewards and the window are refreshed.
        Singleton<GameData>.Instance.taskData.InitGrowthTaskInfo(msg.taskGrowth);
        Singleton<GameData>.Instance.taskData.CheckReward();
        TaskWindow window = Singleton<UIManager>.Instance.getWindow<TaskWindow>();

        if (window != null)
            window.UpdateTask();
    }
    #endregion
}
