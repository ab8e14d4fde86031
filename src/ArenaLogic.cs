/*
 * Runs the arena on the client. Each of the four send methods (arena info, challenge, buy
 * challenge times, buy cooldown) has a reply handler registered in the constructor. Replies write
 * into the shared Singleton<GameData>.arenaInfoData, and most of them refresh ArenaWindow only
 * when that window is open. A challenge first sets BattleLogic up for an arena battle, and the
 * result code then decides whether the battle window opens.
 */
using LanveTo;
using UnityEngine;

public class ArenaLogic : Singleton<ArenaLogic>
{
    public ArenaLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4067, RecvArenaInfo);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4068, RecvChanllengResult);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4069, RecvTimesInfo);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4070, RecvCDTimesInfo);
    }

    public void SendArenaInfo()
    {
        C2W_ARENA arenaInfo = new C2W_ARENA();

        Network.Instance.GetMsgSender().Send(arenaInfo);

        Debug.Log("----------------   send C2W_ARENA  ---------------");
    }

    /// <summary>
    /// Reply to SendArenaInfo. getWindow is null-checked, so when ArenaWindow is not open only the
    /// data is stored.
    /// </summary>
    public void RecvArenaInfo(ByteArray bytes)
    {
        W2C_ARENA msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_ARENA>(bytes);

        Debug.Log("--------------------  W2C_ARENA  recv rena info data  ------------------");

        Singleton<GameData>.Instance.arenaInfoData.InitData(msg.arena);

        ArenaWindow window = UIManager.Instance.getWindow<ArenaWindow>();
        if (window != null)
        {
            window.UpdateArenaInfo();
        }
    }

    /// <summary>
    /// id goes into accId and rank into rank. PrepareToFight runs before Send, so the battle is
    /// already set up when RecvChanllengResult arrives.
    /// </summary>
    public void SendChanlleng(int id,short rank)
    {
        C2W_CHALLENGE chanlleng = new C2W_CHALLENGE();
        chanlleng.accId = id;
        chanlleng.rank = rank;
        BattleLogic.Instance.PrepareToFight(BattleType.Arena);
        Network.Instance.GetMsgSender().Send(chanlleng);

        Debug.Log("----------------   send C2W_CHALLENGE  ---------------");
    }

    public void RecvChanllengResult(ByteArray bytes)
    {
        W2C_CHALLENGE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_CHALLENGE>(bytes);

        Debug.Log("******************************    chanllenge resuilt :" + msg.result + "**************************************");

        // The arena data is stored and the window refreshed before the result code is checked, so
        // this happens for every result.
        Singleton<GameData>.Instance.arenaInfoData.InitData(msg.arena);

        ArenaWindow window = UIManager.Instance.getWindow<ArenaWindow>();
        if (window != null)
        {
            window.UpdateArenaInfo();
        }
        // Results 0 and 1 go on to open the battle window through MainWindow. Any other value,
        // e.g. 2, switches the battle to BattleStateAutoFight and returns without opening it.
        if (msg.result != 0 && msg.result != 1)
        {
            BattleLogic.Instance.ChangeBattleState<BattleStateAutoFight>();
            return;
        }
        MainWindow main = UIManager.Instance.getWindow<MainWindow>();

        if (main != null)
        {
            main.OpenBattleWindow();
        }
    }

    public void SendBuyChanllengTimes()
    {
        C2W_CHALLENGE_TIMES chanlleng = new C2W_CHALLENGE_TIMES();

        Network.Instance.GetMsgSender().Send(chanlleng);

        Debug.Log("----------------   send C2W_CHALLENGE_TIMES  ---------------");
    }

    public void RecvTimesInfo(ByteArray bytes)
    {
        W2C_CHALLENGE_TIMES msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_CHALLENGE_TIMES>(bytes);

        Debug.Log("--------------------  W2C_CHALLENGE_TIMES  recv rena info data  ------------------");
        Debug.Log("--------------------  TIMES:" + msg.times + "  ------------------");

        // Both the remaining times and the bought times from the reply are passed on together.
        Singleton<GameData>.Instance.arenaInfoData.UpdatTimes(msg.times, msg.buyTimes);

        ArenaWindow window = UIManager.Instance.getWindow<ArenaWindow>();
        if (window != null)
        {
            window.UpdateArenaInfo();
        }
    }

    public void SendBuyCDTimes()
    {
        C2W_CHALLENGE_CD chanlleng = new C2W_CHALLENGE_CD();

        Network.Instance.GetMsgSender().Send(chanlleng);

        Debug.Log("----------------   send C2W_CHALLENGE_CD  ---------------");
    }

    /// <summary>
    /// Only stores the new cooldown. This handler makes no window refresh.
    /// </summary>
    public void RecvCDTimesInfo(ByteArray bytes)
    {
        W2C_CHALLENGE_CD msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_CHALLENGE_CD>(bytes);

        Debug.Log("----------------   rev W2C_CHALLENGE_CD  ---------------");
        Debug.Log("----------------  CD" + msg.cd + "  ---------------");

        Singleton<GameData>.Instance.arenaInfoData.UpdatCD(msg.cd);

    }
}
