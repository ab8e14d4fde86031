/// <summary>
/// Shows the pre-fight countdown with the field emptied of actors, playing sound 9 on entry. The
/// timer base waits 0.7 s per repeat for 5 repeats, but time only advances once the battle window
/// reports it is initialised. Tick raises the countdown event while m_counter is 3 or less, and
/// exit raises the countdown-exit event.
/// </summary>
public sealed class BSFightWarning : BattleStateWaitForTime
{
    private int m_maxTimes;

    private bool m_bWindowInited; //窗口是否初始化

    public BSFightWarning()
    {
        WaitTime = 0.7f; //提示语
        RepeatTimes = 5;
    }

    public override void StateEnter()
    {
        base.StateEnter();
        BattleLogic.Instance.SceneMgr.ClearTeamates();
        BattleLogic.Instance.SceneMgr.ClearEnermys();
		
        AudioManager.Instance.PlayAudio(9);
    }

    public override void StateExcute()
    {
        var window = Singleton<UIManager>.Instance.getWindow<BattleWindow>();
        if (window != null)
        {
            // The flag keeps its last value while the window is absent.
            m_bWindowInited = window.bInited;
        }

        if (m_bWindowInited)
        {
            base.StateExcute();
        }
    }

    public override void StateExit()
    {
        base.StateExit();
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.Fighting_Boss_Countdown_exit);
    }

    protected override void Tick()
    {
        if (m_counter <= 3)
        {
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.Fighting_Boss_Countdown_Excute, m_counter);
        }
    }
}
