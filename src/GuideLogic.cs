/*
 * Loads the saved tutorial progress from the server into GuideManager and starts, resumes or skips
 * the tutorial from it. It also sends progress updates back to the server as the tutorial
 * advances.
 */
using UnityEngine;
using LanveTo;

/// <summary>
/// 新手引导逻辑
/// </summary>
public class GuideLogic : Singleton<GuideLogic>
{
    public GuideLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSG_ID.MSG_W2C_GUIDE_RET_PROGRESS, RecvGuideProgress);
    }

    /// <summary>
    /// 请求引导进度
    /// </summary>
    public void SendGetGuideProgrress()
    {
        C2W_GUIDE_REQ_PROGRESS send = new C2W_GUIDE_REQ_PROGRESS();
        Network.Instance.GetMsgSender().Send<C2W_GUIDE_REQ_PROGRESS>(send);
        Debug.Log("----------------   SendGetGuideProgrress  ---------------");
    }

    /// <summary>
    /// The saved ids are written before Init runs. A reply of -1 and -1 means no progress is saved,
    /// so the level-up trigger 1 is checked and the guide begins on the main window. Otherwise a
    /// set isBreakConnect flag is just reset, so it takes effect for one reply only; when the flag
    /// is not set, AddBreakGuide runs.
    /// </summary>
    public void RecvGuideProgress(ByteArray bytes)
    {
        W2C_GUIDE_RET_PROGRESS revc = Network.Instance.GetMsgReciever().RecvMsg<W2C_GUIDE_RET_PROGRESS>(bytes);
        Debug.Log("--------------------  RecvGuideProgress    ------------------");
        Singleton<GuideManager>.Instance.nSavedGroupID = revc.guideId;
        Singleton<GuideManager>.Instance.nSavedStepID = revc.stepId;
        Debug.Log("--------------------  groupID: " + revc.guideId + "   ------------------");
        Debug.Log("--------------------  stepID: " + revc.stepId + "   ------------------");
        Singleton<GuideManager>.Instance.Init();
        if (revc.guideId == -1 && revc.stepId == -1)
        {
            Singleton<GuideManager>.Instance.CheckGuideToShow(GuideManager.TriggerType.LeveUp, 1);
            Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.MainWindow);
        }
        else if(!Singleton<GuideManager>.Instance.isBreakConnect)
        {
            Singleton<GuideManager>.Instance.AddBreakGuide();      
        }
        else {
            Singleton<GuideManager>.Instance.isBreakConnect = false;
        }
    }
    
    /// <summary>
    /// Both ids are narrowed to short before the update is sent to the server.
    /// </summary>
    public void SendUpdateeGuideProgrress(short groupId, short stepId)
    {
        C2W_GUIDE_UPDATE_PROGRESS send = new C2W_GUIDE_UPDATE_PROGRESS();
        send.guideId = groupId;
        send.stepId = stepId;
        Network.Instance.GetMsgSender().Send<C2W_GUIDE_UPDATE_PROGRESS>(send);
        Debug.Log("----------------   C2W_GUIDE_UPDATE_PROGRESS  ---------------");
    }
}
