/*
 * Drives the tutorial guide flow: it groups configured guide steps by group ID into forced and
 * normal tables, queues groups whose first step matches a trigger, and tracks one current group
 * and step. CheckGuideToShow (also reached from a won battle) queues and selects groups,
 * BeginGuide opens or refreshes the GuideWindow for the current step, and EndCurGuideStep reports
 * the finished step to the server, saves it for reconnects and advances via SetNextStep. Forced
 * groups take priority over the single active normal group, and the queue's last element after
 * sorting is always the next forced group to run. Init must run before any lookup;
 * CheckGuideToShow calls it lazily.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;

public class GuideManager : Singleton<GuideManager>
{

    /// <summary>
    /// Numeric values mirror the config's GuideType field, so Force (1) sorts above Normal (0) in
    /// SortGroups.
    /// </summary>
    public enum GuideType
    {
        Normal = 0,
        Force
    }
    public enum MaskType
    {
        ForceMask = 0,  //强制引导遮罩
        BattleMask,    //战斗中选取渲染层级
        FunctionMask,
    }

    /// <summary>
    /// Values start at 1 and are compared against the config's TriggerType integers; ExitGuide is
    /// 4, the literal that CheckExitGuide tests.
    /// </summary>
    public enum TriggerType
    {
        LeveUp = 1,    //用户等级级别
        MapProgress,   //地图进度列表
        TaskeID,       //任务ＩＤ
        ExitGuide  //退出引导
    }

    private bool bInited = false;
    private bool _bHasGuide = false;

    //用于断线重连使用的记录        vvvvvvvvvv
    public short nSavedGroupID = -1;
    /// <summary>
    /// Set together with nSavedGroupID in EndCurGuideStep; -1 means no step has been finished yet,
    /// and AddBreakGuide uses the pair to resume a forced group.
    /// </summary>
    public short nSavedStepID = -1;
    public bool isBreakConnect = false;
    //用于断线重连使用的记录        ^^^^^^^^

    private int _curStepID = -1;                       //当前引导节点  
    /// <summary>
    /// -1 means no group is current; BeginGuide, SetNextStep and GetCurentStepInfo use this to pick
    /// between the forced table and _curNormalGroups.
    /// </summary>
    private int _curGroup = -1;                        //当前进度组
    /// <summary>
    /// Holds the one active normal group; after CheckGuideToShow it is the same list object stored
    /// in _dicNormlGuide, so steps removed from it also disappear from the table.
    /// </summary>
    private List<R2CfgGuideSteps> _curNormalGroups = new List<R2CfgGuideSteps>();              //当前普通引导组
    /// <summary>
    /// Queue of forced group IDs waiting to run; after sorting with SortGroups the last element is
    /// the one to run next.
    /// </summary>
    private BetterList<int> _curGuideGroup = new BetterList<int>();   //当前强制引导组
    private Dictionary<int, List<R2CfgGuideSteps>> _dicForceGuide = new Dictionary<int, List<R2CfgGuideSteps>>();
    private Dictionary<int, List<R2CfgGuideSteps>> _dicNormlGuide = new Dictionary<int, List<R2CfgGuideSteps>>();
    private Dictionary<string, string> _btnPath = new Dictionary<string, string>();

    public void GetGuideProgress()
    {
        Singleton<GuideLogic>.Instance.SendGetGuideProgrress();
    }


    /// <summary>
    /// Builds both step tables from the step config and the button-name to path map from the button
    /// config, and registers the reconnect and battle-result handlers; calling it twice would
    /// register the handlers again.
    /// </summary>
    public void Init()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ReConnectSuccess, HandleReConnectSuccess);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ReConnectFail, HandleReConnectFail);

        foreach (int id in R2ConfigBase<int, R2CfgGuideSteps>.dataMap.Keys)
        {
            // Steps are appended in the order the config keys are enumerated, and that order is
            // the play order used by GetFirsStepInfo and SetNextStep.
            R2CfgGuideSteps info = R2ConfigBase< int ,R2CfgGuideSteps>.dataMap.Get(id); 
            List<R2CfgGuideSteps> stepInfolist = null;
            int groupId = info.GroupID;
            GuideType guideType = (GuideType)info.GuideType;          
            // A group's steps are expected to share one guide type, because this step's own type
            // decides which table is indexed for an already known group.
            if(_dicForceGuide.ContainsKey(groupId) || _dicNormlGuide.ContainsKey(groupId))
            {
                if (guideType == GuideType.Force)
                {
                    stepInfolist = _dicForceGuide[groupId];
                }
                else
                {
                    stepInfolist = _dicNormlGuide[groupId];
                }
                if (stepInfolist != null && !stepInfolist.Contains(info))
                {
                    stepInfolist.Add(info);
                }
            }
            else
            {
                //强制引导
                stepInfolist = new List<R2CfgGuideSteps>();
                // The new list has just been created, so this step always becomes its first entry.
                if(!stepInfolist.Contains(info))
                {
                    stepInfolist.Add(info);
                }
                if (guideType == GuideType.Force)
                {
                    if(!_dicForceGuide.ContainsKey(groupId))
                    {
                        _dicForceGuide.Add(groupId, stepInfolist);
                    }
                }
                else //普通引导
                {
                    if (!_dicNormlGuide.ContainsKey(groupId))
                    {
                        _dicNormlGuide.Add(groupId, stepInfolist);
                    }
                }
            }
        }    

        foreach(int id in R2ConfigBase<int ,R2CfgGuideBtn>.dataMap.Keys)
        {
            R2CfgGuideBtn info = R2ConfigBase<int, R2CfgGuideBtn>.dataMap.Get(id);
            // For duplicate button names the first config entry wins.
            if(!_btnPath.ContainsKey(info.btnName))
            {
                _btnPath.Add(info.btnName, info.btnPath);
            }
        }
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.BattleResult, OnBattleResuilt);
        bInited = true;
    }

    /// <summary>
    /// Looks in the forced table first, then the normal one; returns null for an unknown or empty
    /// group.
    /// </summary>
    private R2CfgGuideSteps GetFirsStepInfo(int id)
    {
        if(_dicForceGuide.ContainsKey(id))
        {
            List<R2CfgGuideSteps> list = _dicForceGuide[id];
            if(list.Count > 0)
            {
                return list[0];
            }
        }

        if(_dicNormlGuide.ContainsKey(id))
        {
            List<R2CfgGuideSteps> list = _dicNormlGuide[id];
            if(list.Count > 0)
            {
                return list[0];
            }
        }
        return null;
    }

    /// <summary>
    /// Orders ascending by guide type, then trigger type, then descending by trigger condition, so
    /// the last element is the forced group with the highest trigger type and lowest condition.
    /// Example: two forced LeveUp groups with conditions 5 and 10 give 10.CompareTo(5) = 1, so the
    /// condition-5 group sorts last and runs first. Both IDs must be in a table, since the
    /// first-step lookups are dereferenced.
    /// </summary>
    public int SortGroups(int groupID1, int groupID2) //ID1>ID2
    {
        int sortRet = 0;
        R2CfgGuideSteps stepInfo1 = GetFirsStepInfo(groupID1);
        R2CfgGuideSteps stepInfo2 = GetFirsStepInfo(groupID2);
        int guideType1 = stepInfo1.GuideType;
        int guideType2 = stepInfo2.GuideType;
        sortRet = guideType1.CompareTo(guideType2);
        if (guideType1 == guideType2)
        {
            int triggerType1 = stepInfo1.TriggerType;
            int triggerType2 = stepInfo2.TriggerType;
            sortRet = triggerType1.CompareTo(triggerType2);
            if (triggerType1 == triggerType2)
            {
                int triggerConditon1 = stepInfo1.Trigger_Conditon;
                int triggerConditon2 = stepInfo2.Trigger_Conditon;
                sortRet = triggerConditon2.CompareTo(triggerConditon1);
            }
        }
        return sortRet;
    }

    /// <summary>
    /// Re-queues the saved forced group after a reconnect unless it is already queued or its saved
    /// step was its final step, then starts the highest-priority queued group.
    /// </summary>
    public void AddBreakGuide()
    {
        if(_dicForceGuide.ContainsKey(nSavedGroupID))
        {
            if (!_curGuideGroup.Contains(nSavedGroupID) && !IsLastStep(nSavedGroupID, nSavedStepID))
            {
                _curGuideGroup.Add(nSavedGroupID);
            }
        }

        if(_curGuideGroup.size > 0)
        {
            _curGuideGroup.Sort(SortGroups);
            SetCurGroup(_curGuideGroup[_curGuideGroup.size - 1]);

            int firstStepId = GetFirsStepInfo(_curGroup).GuideID;
            SetCurStep(firstStepId);
            // When the resumed group is the one that was saved, the step jumps to the saved step's
            // configured BreakID rather than the group's first step; if the saved step is not
            // found this is -1, and BeginGuide then falls back to the first step.
            if(_curGroup == nSavedGroupID)
            {
                int breakIdStep = GetBreakGuideId(nSavedGroupID);
                SetCurStep(breakIdStep);
                Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@   BreakID:" + _curStepID + "@@@@@@@@@@@@@@@@@@@@@@@@@@" );
            }
            BeginGuide(UIManager.WindowID.AnyWindow);
        }
    }

    /// <summary>
    /// Closes the GuideWindow of a running normal group so a forced group can take over; it returns
    /// true whenever a normal group is active, even with no window open, and leaves
    /// _curNormalGroups itself in place.
    /// </summary>
    private bool RemoveOtherNormalGuide()
    {
        bool bRemove = false;
        if (_curNormalGroups != null && _curNormalGroups.Count > 0)
        {
            GuideWindow gw = Singleton<UIManager>.Instance.getWindow<GuideWindow>();
            if(gw != null)
            {
                gw.CleaUnforcedWindow();
                Singleton<UIManager>.Instance.removeWindow(gw, null);  //关闭之前的限时引导框
            }
            bRemove = true;
        }
        return bRemove;

    }
    /// <summary>
    /// Closes any open guide window and reopens it through BeginGuide so the window reflects the
    /// guide state after reconnecting.
    /// </summary>
    void HandleReConnectSuccess(params object[] par)
    {
        isBreakConnect = true;
        GuideWindow gw = Singleton<UIManager>.Instance.getWindow<GuideWindow>();
        if (gw != null)
        {
            Singleton<UIManager>.Instance.removeWindowByName("GuideWindow", null);  //关闭之前的引导框
        }
        BeginGuide(UIManager.WindowID.AnyWindow);   //打开断线对应添加的引导
    }
    void HandleReConnectFail(params object[] par)
    {
        GuideWindow gw = Singleton<UIManager>.Instance.getWindow<GuideWindow>();
        if (gw != null)
        {
            Singleton<UIManager>.Instance.removeWindow(gw, null);  //关闭之前的引导框
        }
    }

    /// <summary>
    /// Matches every forced group whose first step has this trigger type and condition and is not
    /// yet queued, but only the first matching normal group. Example: a level-up to 5 with forced
    /// groups A and B both keyed LeveUp/5 queues both, and the sort then decides which runs.
    /// </summary>
    public void CheckGuideToShow(TriggerType triggerType, int condition)
    {
        if (!bInited)
        {
            Init();
        }
        //检测强制引导
        bool bNeedRemove = false;
        foreach(int  key in _dicForceGuide.Keys) //引导组
        {
            List<R2CfgGuideSteps> steps = _dicForceGuide[key];
            R2CfgGuideSteps info = steps[0];   //取组的第一个条件判断是否启动
            if (triggerType == (TriggerType)info.TriggerType && info.Trigger_Conditon == condition && !_curGuideGroup.Contains(key))
            {
                // Taking over immediately only happens when a normal group was active; otherwise
                // the current group is chosen by the sort below.
                bNeedRemove = RemoveOtherNormalGuide(); 
                if(bNeedRemove)
                {
                    SetCurGroup(key);
                }

                _curGuideGroup.Add(key);
            }
        }

        //检测普通引导 
        foreach (int key in _dicNormlGuide.Keys) //引导组
        {
            List<R2CfgGuideSteps> steps = _dicNormlGuide[key];
            R2CfgGuideSteps info = steps[0];   //取组的第一个条件判断是否启动
            if (triggerType == (TriggerType)info.TriggerType && info.Trigger_Conditon == condition && !_curGuideGroup.Contains(key))
            {
                _curNormalGroups = new List<R2CfgGuideSteps>();
                for (int i = 0; i < steps.Count; ++i)
                {
                    R2CfgGuideSteps stepInfo = steps[i];
                    if (!_curNormalGroups.Contains(stepInfo))
                    {
                        _curNormalGroups.Add(stepInfo);
                    }
                }
                // The stored list replaces the copy built above, so later RemoveAt calls in
                // SetNextStep act on the table's own list.
                _curNormalGroups = steps;
                break;
            }
        }

        if (_curGuideGroup.size > 0)
        {
            _curGuideGroup.Sort(SortGroups);
            // With no current group the top queued group becomes current; its first step is only
            // set here for a Normal-type group, and a forced group's step stays as it was
            // (BeginGuide replaces -1 with the first step).
            if (_curGroup == -1)
            {
                SetCurGroup(_curGuideGroup[_curGuideGroup.size - 1]);
                R2CfgGuideSteps step = GetFirsStepInfo(_curGroup);
                if (step != null)
                {
                    if(step.GuideType == (int)GuideType.Normal)
                        SetCurStep(step.GuideID);
                }
            }
            else if(_curGroup != nSavedGroupID)
            {
                SetCurGroup(_curGuideGroup[_curGuideGroup.size - 1]);
                R2CfgGuideSteps step = GetFirsStepInfo(_curGroup);
                if (step != null)
                {
                    SetCurStep(step.GuideID);
                }
                
            }
        }
        else if(_curNormalGroups != null && _curNormalGroups.Count > 0)
        {
            R2CfgGuideSteps step0 = _curNormalGroups[0];
            int group = step0.GroupID;
            SetCurGroup(group);
            if (step0 != null)
            {
                if(step0.GuideType == (int)GuideType.Normal)
                    SetCurStep(step0.GuideID);
            }
        }
        BeginGuide(UIManager.WindowID.AnyWindow);
    }

    /// <summary>
    /// Returns the BreakID of the step in the group whose GuideID equals nSavedStepID, or -1 when
    /// the group or step is not found.
    /// </summary>
    private int GetBreakGuideId(int groupID)
    {
        int breakId = -1;
        if(_dicForceGuide.ContainsKey(groupID))
        {
            List<R2CfgGuideSteps> list = _dicForceGuide[groupID];
            for(int i=0; i<list.Count; ++i)
            {
                R2CfgGuideSteps info = list[i];
                if(nSavedStepID == info.GuideID)
                {
                    breakId = info.BreakID;
                    break;
                }
            }
        }
        return breakId;
    }
    /// <summary>
    /// Only forced groups are checked; true when stepID is the GuideID of the group's final step.
    /// </summary>
    private bool IsLastStep(int groupID, int stepID)
    {
        bool bLast = false;
        if (_dicForceGuide.ContainsKey(groupID))
        {
            List<R2CfgGuideSteps> list = _dicForceGuide[groupID];
            int index = list.Count - 1;
            if (list[index].GuideID == stepID)
            {
                bLast = true;
            }
        }
        return bLast;
    }

    /// <summary>
    /// Returns the queue's last element, which is the top priority only if the queue was sorted
    /// since the last Add.
    /// </summary>
    private int GetCurGroupID()
    {
        int groupID = -1;
        if (_curGuideGroup.size > 0)
        {
            groupID = _curGuideGroup[_curGuideGroup.size - 1];
        }
        return groupID;
    }

    /// <summary>
    /// Expects par[0] to be the success flag and par[1] the BattleType; a won regular battle checks
    /// map-progress triggers against the latest map ID.
    /// </summary>
    void OnBattleResuilt(params object[] par)
    {
        bool bSuccess = (bool)par[0];
        BattleType battleType = (BattleType)par[1];
        if (bSuccess && battleType == BattleType.Battle)
        {
            Singleton<GuideManager>.Instance.CheckGuideToShow(TriggerType.MapProgress, Singleton<GameData>.Instance.mapdata.LatestMapID); //战斗结束之后检测强制引导
        }
    }

    /// <summary>
    /// Shows the current step: with no GuideWindow open it opens one and returns. With a window
    /// open, a normal step whose WindowID matches windowId, AnyWindow or AutoBattleWnd has its
    /// window closed and reopened from the removal callback; a forced step with a window open is
    /// left unchanged.
    /// </summary>
    public void BeginGuide( UIManager.WindowID windowId)
    {
        if (_curGuideGroup.size < 1)
        {
            if (_curNormalGroups == null || _curNormalGroups.Count < 0)
            {
                return;
            }
        }
        // Nothing is shown while guides are disabled in GameManager, though the queued state is
        // kept.
        if (!GameManager.Instance.m_isShowGuide)
        {
            return;
        }

        bool bForceGuide = false;
        List<R2CfgGuideSteps> stepsList = null;
        if (_dicForceGuide.ContainsKey(_curGroup))
        {
             stepsList = _dicForceGuide[_curGroup];
             bForceGuide = true;
        }
        else
        {
            stepsList = _curNormalGroups;
        }

        //断点重进引导时上一个引导界面引导玩家点击一个不推图的按钮就会卡在这里
        if (stepsList.Count > 0 && _curStepID == -1)
        {
            SetCurStep(stepsList[0].GuideID);
        }

        // Steps are matched by GuideID, so a _curStepID absent from the list shows nothing.
        for (int i = 0; i < stepsList.Count; ++i)
        {
            R2CfgGuideSteps info = stepsList[i];
            if (_curStepID == info.GuideID)
            {
                
                GuideWindow gw = Singleton<UIManager>.Instance.getWindow<GuideWindow>();
                if (gw == null)
                {
                    Singleton<UIManager>.Instance.openDialogWindow<GuideWindow>();//获取引导信息
                    return;
                }
                else
                {
                    if (!bForceGuide)
                    {
                        if (windowId == (UIManager.WindowID)(info.WindowID) || info.WindowID == (int)UIManager.WindowID.AnyWindow || info.WindowID == (int)UIManager.WindowID.AutoBattleWnd)
                        {
                            gw.CleaUnforcedWindow();
                                  Singleton<UIManager>.Instance.removeWindow(gw, () => { Singleton<UIManager>.Instance.openDialogWindow<GuideWindow>(); });//限时引导时,引导在战斗窗口出现,战斗结束后引导提前结束
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 引导退出
    /// </summary>
    protected void CheckExitGuide()
    {
        if (_curGuideGroup.size < 1)
        {
            if (_curNormalGroups == null || _curNormalGroups.Count < 0)
            {
                return;
            }
        }
        List<R2CfgGuideSteps> stepsList = null;
        if (_dicForceGuide.ContainsKey(_curGroup))
        {
            stepsList = _dicForceGuide[_curGroup];
        }
        else
        {
            stepsList = _curNormalGroups;
        }
        if (stepsList != null)
        {
            for (int i = 0; i < stepsList.Count; ++i)
            {
                R2CfgGuideSteps info = stepsList[i];
                if (_curStepID == info.GuideID)
                {
                    if (info.TriggerType == 4 && Singleton<UIManager>.Instance.getWindowByName(typeof(GuideWindow).Name) == null)
                    {
                        Singleton<UIManager>.Instance.openDialogWindow<GuideWindow>();//获取引导信
                        return;
                    }
                }
            }
        }

    }

    /// <summary>
    /// 设置下一布引导
    /// </summary>
    protected void SetNextStep()
    {

        if (_curGuideGroup.size < 1)
        {
            if (_curNormalGroups == null || _curNormalGroups.Count < 0)
            {
                return;
            }
        }
        bool bForce = true;
        List<R2CfgGuideSteps> stepsList = null;
        // Forced groups are tested first, so a forced current group wins even when normal steps
        // remain.
        if (_dicForceGuide.ContainsKey(_curGroup))
        {
            stepsList =  _dicForceGuide[_curGroup];
        }
        else if(_curNormalGroups.Count > 0)
        {
            stepsList = _curNormalGroups;
            bForce = false;
        }
        else
        {
            return;
        }

        for (int i = 0; i < stepsList.Count; ++i)
        {
            R2CfgGuideSteps info = stepsList[i];
            if (_curStepID == info.GuideID)
            {
                if (i < stepsList.Count - 1)//不是最后
                {
                    R2CfgGuideSteps nextStep = stepsList[i + 1];
                    if (nextStep != null)
                    {
                        SetCurStep(nextStep.GuideID);
                      
                        if (!bForce)
                        {
                            stepsList.RemoveAt(i);
                        }
                        Debug.Log("---------------  SetNextStep:" + _curStepID + "----------------------");
                        break;
                    }
                }
                else
                {
                    if(bForce)
                    {
                        _curGuideGroup.Remove(_curGroup);
                    }
                    else
                    {
                        _dicNormlGuide.Remove(_curGroup);
                        _curNormalGroups.Clear();
                        _curGroup = -1;
                        _curStepID = -1;
                    }

                    Debug.Log("************************************$  _curGuideGroup size:" + _curGuideGroup.size + "$*****************************************");
                    // The next forced group in the queue takes priority over remaining normal
                    // steps, and starting it calls BeginGuide at once; with nothing left both
                    // current IDs become -1.
                    if (_curGuideGroup.size > 0)
                    {
                        int groupId = GetCurGroupID();
                        SetCurGroup(groupId);
                        R2CfgGuideSteps step = GetFirsStepInfo(groupId);
                        if(step != null)
                        {
                            SetCurStep(step.GuideID);
                            Debug.Log("---------------  SetNextStep:" + _curStepID + "----------------------");
                            BeginGuide(UIManager.WindowID.AnyWindow);
                        }
                    }
                    else if(_curNormalGroups.Count > 0)
                    {
                        R2CfgGuideSteps step = _curNormalGroups[0];
                        if (step != null)
                        {
                            SetCurGroup(step.GroupID);
                            SetCurStep(step.GuideID);
                            BeginGuide(UIManager.WindowID.AnyWindow);
                        }
                    }
                    else
                    {
                        SetCurGroup(-1);
                        SetCurStep(-1);
                    }
                    break;
                }
            }
        }

    }

    /// <summary>
    /// 当前引号执行完毕
    /// </summary>
    public void EndCurGuideStep()
    {
        Debug.Log("-----------------------------------  EndCurGuideStep  ---------------------------------------  ");
        Singleton<GuideLogic>.Instance.SendUpdateeGuideProgrress((short)_curGroup, (short)_curStepID);
        nSavedGroupID  = (short)(_curGroup);
        nSavedStepID = (short)(_curStepID);
        Debug.Log("-----------------------------------  _nGroupID:" + _curGroup + "  ---------------------------------------  ");
        Debug.Log("-----------------------------------  _nStepID:" + _curStepID + "  ---------------------------------------  ");
        SetNextStep();
        CheckExitGuide();

        //如果上一步引导跳转主城且主城引导开始时还未加载完成时关闭引导窗口, 在这里重新检测并开始引导
        if (Singleton<UIManager>.Instance.isNeedCheckGuide)
        {
            BeginGuide(UIManager.WindowID.AnyWindow);
            Singleton<UIManager>.Instance.isNeedCheckGuide = false;
        }
    }

    /// <summary>
    /// 把引导配置数据给出去
    /// </summary>
    public R2CfgGuideSteps GetCurentStepInfo()
    {
      
        R2CfgGuideSteps  curInfo = null;

       List<R2CfgGuideSteps> stepsList = null;
        if (_dicForceGuide.ContainsKey(_curGroup))
        {
            stepsList = _dicForceGuide[_curGroup];
        }
        else if (_curNormalGroups.Count > 0 && _curNormalGroups[0].GroupID == _curGroup)
        {
            stepsList = _curNormalGroups;
        }

        if(stepsList != null)
        {
            for (int i = 0; i < stepsList.Count; ++i)
            {
                R2CfgGuideSteps info = stepsList[i];
                if (_curStepID == info.GuideID)
                {
                    curInfo = info;
                    break;
                }
            }
        }
        return curInfo;
    }

    /// <summary>
    /// 设置当前引导节点  主要用于开发引导设置,强制设置保存
    /// </summary>
    /// <param name="nCurStep"></param>
    public void SetCurStep(int nCurStep)
    {
        Debug.Log("$$$$$$$$$$$$$$$$$$$$$$$$$　　SetCurStep　" + nCurStep + "$$$$$$$$$$$$$$$$$$$$$$$$$$　");
        _curStepID = nCurStep;
    }

    void SetCurGroup(int nGroup)
    {
        Debug.Log("$$$$$$$$$$$$$$$$$$$$$$$$$　　SetCurStep　" + nGroup + "$$$$$$$$$$$$$$$$$$$$$$$$$$　");
        _curGroup = nGroup;
    }

    public int GetCurStep()
    {
        return _curStepID;
    }

    /// <summary>
    /// 获取引导按钮路径
    /// </summary>
    /// <param name="strName"></param>
    /// <returns></returns>
    public string GetBtnPath(string strName)
    {
        string path = string.Empty;
        if (_btnPath.ContainsKey(strName))
        {
            path = _btnPath[strName];
        }
        return path;
    }
}
