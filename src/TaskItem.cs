/*
 * Renders one row of the task list for either a daily task or a growth task, and handles that
 * row's go-to and claim buttons. TaskWindow adds this component to pooled row objects and calls
 * one of the two update methods for each row. The row's look depends on completion state: the
 * progress text, the frame sprite, the state marker and which button is visible.
 */
using UnityEngine;

using LanveTo;
using Assets.Scripts.R2Core;
using OBRANOR.Config;
using R2Common;

internal class TaskItem : MonoBehaviour
{
    protected Transform _Root;

    protected int _id;

    protected GameObject _btnGotoObj;

    public TaskType _taskType;

    /// <summary>
    /// Only assigned in UpdateDailyInfo, so growth rows keep the value from whatever daily task
    /// last used this pooled row.
    /// </summary>
    UIManager.WindowID windowId;

    public void Awake()
    {
        _Root = transform;

        _btnGotoObj = _Root.Find("GotoBtn").gameObject;
        // The go-to button listener is attached once. The claim button listener is attached later,
        // only when a growth task reaches the done state.
        UIEventListener.Get(_btnGotoObj).onClick = OnBtnClick;
    }

    /// <summary>
    /// 更新日常任务信息
    /// </summary>
    public virtual void UpdateDailyInfo(INFO_DAILY_TASK taskItem)
    {
        this._id = taskItem.taskId;

        // Every element is reset first, because pooled rows may still show state from a growth
        // task.
        _Root.SetActive("GotoBtn", true);
        _Root.SetActive("GetRewardBtn", false);
        _Root.SetActive("RewardState", false);
        _Root.SetActive("GrowthRewarded", false);

        R2CfgTaskDaily cfgTaskDaily = R2ConfigBase<int, R2CfgTaskDaily>.dataMap.Get(_id);
        windowId = (UIManager.WindowID)cfgTaskDaily.windowID;

        _Root.ChangeLabelTex("NameLab", LanguageRead.TextById(cfgTaskDaily.lanNameID));
        _Root.ChangeLabelTex("DetailLab", LanguageRead.TextById(cfgTaskDaily.description));

        _Root.SetActive("ProgressLab", true);
        _Root.ChangeLabelTex("ProgressLab", taskItem.doCount + "/" + cfgTaskDaily.maxCount);
        // The task counts as finished only when doCount exactly equals maxCount. The row then gets
        // the finished frame and pass marker, and loses its go-to button.
        if (taskItem.doCount == cfgTaskDaily.maxCount)
        {
            _Root.ChangeSprite("T_SillKuang2");
            _Root.SetActive("RewardState", true);
            _Root.SetActive("GotoBtn", false);
            _Root.ChangeSprite("RewardState", "M_Pass");
        }
        else
        {
            _Root.ChangeSprite("T_SillKuang1");
            _Root.SetActive("RewardState", false);
        }
    }

    /// <summary>
    /// 更新成长任务信息
    /// </summary>
    public void UpdateGrowthInfo(INFO_GROWTH_TASK taskItem)
    {
        this._id = taskItem.taskId;
        // The growth config key is taskId*100 + curSubTaskId. For example, task 12 on sub-task 3
        // uses row 1203.
        int curID = _id * 100 + taskItem.curSubTaskId;

        // A missing key is only logged. The following Get still runs with that key.
        if (!R2ConfigBase<int, R2CfgTaskGrowth>.dataMap.ContainsKey(curID))
        {
            Debug.Log("*****************　　　cant find curID:" + curID + "*****************");
        }

        R2CfgTaskGrowth cfgTaskGro = R2ConfigBase<int, R2CfgTaskGrowth>.dataMap.Get(curID);
        _Root.ChangeLabelTex("NameLab", LanguageRead.TextById(cfgTaskGro.lanNameID));
        string cfgDetailStr = LanguageRead.TextById(cfgTaskGro.description);
        _Root.SetActive("GotoBtn", false);

        _Root.SetActive("GrowthRewarded", false);
        if (cfgTaskGro.showProgress == 1)
        {
            _Root.SetActive("ProgressLab", true);
            _Root.ChangeLabelTex("ProgressLab", taskItem.maxVal + "/" + cfgTaskGro.val);
        }
        else
            _Root.SetActive("ProgressLab", false);

        // In progress shows the in-progress marker. Done shows the claim button and hides the
        // marker. Rewarded shows the claimed marker.
        switch ((CommEnum.ENUM_TASKSTATE)taskItem.state)
        {
            case CommEnum.ENUM_TASKSTATE.TASKSTATE_ING:
                _Root.ChangeSprite("T_SillKuang1");
                _Root.SetActive("RewardState", true);
                _Root.ChangeSprite("RewardState", "M_Fiting");
                _Root.SetActive("GetRewardBtn", false);
                break;
            case CommEnum.ENUM_TASKSTATE.TASKSTATE_DONE:
                _Root.ChangeSprite("T_SillKuang1");
                _Root.SetActive("GetRewardBtn", true);
                GameObject btnGetObj = _Root.Find("GetRewardBtn").gameObject;
                UIEventListener.Get(btnGetObj).onClick = this.OnBtnClick;
                _Root.SetActive("RewardState", false);
                _Root.ChangeSprite("RewardState", "ReceiveAward");
                break;
            case CommEnum.ENUM_TASKSTATE.TASKSTATE_REWARD:
                _Root.SetActive("RewardState", false);
                _Root.SetActive("GrowthRewarded", true);
                _Root.SetActive("GetRewardBtn", false);
                _Root.ChangeSprite("T_SillKuang2");
                break;
        }
        // An empty description leaves the label's previous text in place.
        if (!string.IsNullOrEmpty(cfgDetailStr))
        {
            _Root.ChangeLabelTex("DetailLab", cfgDetailStr);
        }
    }

    /// <summary>
    /// 响应按钮事件
    /// </summary>
    public virtual void OnBtnClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "GotoBtn":
                // A row whose config gives the default window ID does nothing. Otherwise the task
                // window is closed and the main town opened before the target window, so the
                // target opens over the town.
                if (windowId != default(UIManager.WindowID))
                {
                    Singleton<UIManager>.Instance.removeWindowByName("TaskWindow", null);
                    Singleton<UIManager>.Instance.openWindow<MainTownWindow>();
                    Singleton<UIManager>.Instance.OpenUIWindow(windowId);
                }
                break;
            case "GetRewardBtn":
                // Claims the growth reward for this row's task ID, narrowed to short for the
                // request.
                Singleton<TaskLogic>.Instance.SendGetGrowthTaskReward((short)_id);
                break;
        }
    }

}
