/// <summary>
/// One step of the battle scene. BattleLogic runs one state at a time and the containers run
/// their children: StateEnter once, StateExcute every frame until bComplete, then StateExit.
/// </summary>
public interface IBattleState
{
    void StateEnter();

    void StateExcute();

    void StateExit();

    bool bComplete { get; }

    /// <summary>
    /// What the state means to the battle window (fighting, auto fight, rush); None for inner
    /// steps.
    /// </summary>
    BattleStateStatus StateStatus { get; }
}
