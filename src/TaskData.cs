/*
 * Holds the daily, growth and liveness task lists and the current liveness value. The daily and
 * growth lists are sorted when assigned, and the liveness list is kept as given. CheckReward scans
 * the growth and liveness lists and raises ShowFuncTips for funcEnum.Task with whether any reward
 * can be claimed.
 */
using LanveTo;
using System.Collections.Generic;
using OBRANOR.Config;

/// <summary>
/// 任务数据
/// </summary>
public class TaskData
{
    public List<INFO_DAILY_TASK> dailyTaskInfo = new List<INFO_DAILY_TASK>();

    public List<INFO_GROWTH_TASK> growthTaskInfo = new List<INFO_GROWTH_TASK>();

    public short curLiveness;
    
    public List<INFO_LIVENESS_TASK> livenessTask = new List<INFO_LIVENESS_TASK>();
    /// <summary>
    /// 排序任务委托
    /// </summary>
    /// <param name="task1">Task1.</param>
    /// <param name="task2">Task2.</param>
    public int SortDaily(INFO_DAILY_TASK task1, INFO_DAILY_TASK task2)
    {
        // Null tasks sort after every non-null task.
        if (task1 == null)
        {
            if (task2 == null)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
        if (task2 == null)
        {
            return -1;
        }
		R2CfgTaskDaily conf1 = R2ConfigBase<int, R2CfgTaskDaily>.dataMap.Get(task1.taskId);
		R2CfgTaskDaily conf2 = R2ConfigBase<int, R2CfgTaskDaily>.dataMap.Get(task2.taskId);

		int count1 = conf1.maxCount;
		int count2 = conf2.maxCount;
		// Only an exact match with maxCount counts as finished. false.CompareTo(true) is negative,
		// so unfinished tasks come first. List.Sort is not stable, so order within each group is
		// not kept.
		bool isFinish1 = task1.doCount == count1 ? true : false;
		bool isFinish2 = task2.doCount == count2 ? true : false;
		int ret = isFinish1.CompareTo(isFinish2);
        return ret;
    }

    /// <summary>
    /// 排序任务委托
    /// </summary>
    /// <param name="task1">Task1.</param>
    /// <param name="task2">Task2.</param>
    public int SortGrowth(INFO_GROWTH_TASK task1, INFO_GROWTH_TASK task2)
    {
        if (task1 == null)
        {
            if (task2 == null)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
        if (task2 == null)
        {
            return -1;
        }
        // Sorts by ascending state, then by taskId. Example: states 2 and 1 put the state-1 task
        // first, and equal states order by id.
        int ret = task1.state.CompareTo(task2.state);
        if (ret == 0)
        {
            //根据任务ID排序
            ret = task1.taskId.CompareTo(task2.taskId);
        }
        return ret;
    }

    public void InitDailyData(List<INFO_DAILY_TASK> dailyInfo)
    {
        // The caller's list is stored and then sorted in place, so the caller sees the new order
        // too.
        this.dailyTaskInfo = dailyInfo;
        this.dailyTaskInfo.Sort(SortDaily);
    }

    public void InitGrowthTaskInfo(List<INFO_GROWTH_TASK> growthTasks)
    {
        this.growthTaskInfo = growthTasks;
        this.growthTaskInfo.Sort(SortGrowth);
    }

    public void InitLiveness(List<INFO_LIVENESS_TASK> taskLiveness)
    {
        this.livenessTask = taskLiveness;
    }

    /// <summary>
    /// 设置活跃度数值的更新，以免不需要活跃度时候也要访问活跃度数值
    /// </summary>
    /// <param name="liveness"></param>
    public void SetLivenessValue(short liveness)
    {
        this.curLiveness = liveness;
    }

    /// <summary>
    /// Any other TaskType returns 0.
    /// </summary>
    public int GetNumByType(TaskType type)
    {
        int num = 0;
        switch (type)
        {
            case TaskType.DailyTask:
                num = dailyTaskInfo.Count;
                break;
            case TaskType.GrowTask:
                num = growthTaskInfo.Count;
                break;
        }
        return num;
    }

    /// <summary>
    /// 任务检查是否需要提示红点
    /// </summary>
    public void CheckReward()
    {
        bool hasReward = false;
        for (int i = 0; i < growthTaskInfo.Count; i++)
        {
            INFO_GROWTH_TASK item = growthTaskInfo[i];
            // A growth task with state 1 counts as a claimable reward.
            if (item.state == 1)
            {
                hasReward = true;
            }
        }
        for (int i = 0; i < livenessTask.Count; i++)
        {
            INFO_LIVENESS_TASK item = livenessTask[i];
            // A liveness entry counts when done is 1 and reward is anything other than 1.
            if (item.done == 1 && item.reward != 1)
            {
                hasReward = true;
            }
        }
        // The event is raised even when hasReward is false, so a shown tip can be cleared.
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, new object[] { funcEnum.Task, hasReward });
    }
}
