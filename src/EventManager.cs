using System.Collections.Generic;

/// <summary>
/// Game-wide UI events. Logic code raises an EventType with any arguments; windows register
/// handlers while they are shown and unregister them when they go away.
/// </summary>
public class EventManager : Singleton<EventManager>
{
    public enum EventType
    {
        UpdatePlayerBaseData,
        UpdateMainUI,
        UpdateMainNewSign,
        UpdateMsgUI,
        ShowFuncTips,
        ShowRoleCreatPanel,
        ExpChange,

        UpdatePackEquip,
        UpdatePackConsume,
        UpdateMeltUI,
        UpdateSmeltNum,
        UpdateSoul,
        GetAllAttShow,

        UpdateMercStarUp,
        UpdateMercMedalcount,
        UpdateMercEquipUI,
        UpdateMercenaryNewSign,

        SkillUpgradeSuccess,
        UpdateSkillGrid,

        UpdateMailList,
        UpdateSysMailItem,
        UpdateFriendInfo,
        UpdateFriendList,
        UpdateFriendRequest,
        UpdateChatPanel,

        UpdateCheckIn,
        UpdateSign,
        UpdateActivity,
        UpdateRanking,

        ChangeMap,
        ChangeBattleState,
        BattleResult,
        ShowDialog,
        UpdateRushProgress,
        Rush_Enable,
        UpdateBossProgress,
        CompleteBossDelay,
        Fighting_Boss_Countdown_Excute,
        Fighting_Boss_Countdown_exit,
        CloseChapterListPanel,
        ChooseChapter,
        UpdateEliteTimes,

        ReConnectSuccess,
        ReConnectFail
    }

    public delegate void EventHandler(params object[] args);

    private Dictionary<EventType, List<EventHandler>> m_handlers = new Dictionary<EventType, List<EventHandler>>();

    /// <summary>
    /// A handler registered twice is called twice, until it is unregistered as often.
    /// </summary>
    public void RegisterEvent(EventType type, EventHandler handler)
    {
        List<EventHandler> list;
        if (!m_handlers.TryGetValue(type, out list))
        {
            list = new List<EventHandler>();
            m_handlers.Add(type, list);
        }
        list.Add(handler);
    }

    /// <summary>
    /// Removes one registration; a handler that is not registered is ignored.
    /// </summary>
    public void UnRegisterEvent(EventType type, EventHandler handler)
    {
        List<EventHandler> list;
        if (m_handlers.TryGetValue(type, out list))
        {
            list.Remove(handler);
        }
    }

    /// <summary>
    /// Calls the handlers registered when the event is raised, in registration order. Handlers may
    /// register or unregister during the call: one removed by an earlier handler is skipped, and
    /// one added is called from the next raise on.
    /// </summary>
    public void TriggerEvent(EventType type, params object[] args)
    {
        List<EventHandler> list;
        if (!m_handlers.TryGetValue(type, out list) || list.Count == 0)
        {
            return;
        }

        EventHandler[] handlers = list.ToArray();
        for (int i = 0; i < handlers.Length; i++)
        {
            if (list.Contains(handlers[i]))
            {
                handlers[i](args);
            }
        }
    }
}
