/*
 * Requests ranking lists and caches each reply in GameData keyed by its rank type, then raises
 * UpdateRanking with that type as an int so listeners refresh.
 */
using LitJson;
using LanveTo;
using UnityEngine;
using OBRANOR;
using ProtoBuf;

public class RankingLogic : Singleton<RankingLogic>
{
    /// <summary>
    /// Numbering starts at 1, so the values run from 1 to 8 with RANK_ID_TOTAL last.
    /// </summary>
    public enum RankType
    {
        RANK_ID_BTSCORE = 1,
        RANK_ID_WARRIOR,
        RANK_ID_RANGER,
        RANK_ID_MAGE,
        RANK_ID_ARENA,
        RANK_ID_LV,
        RANK_ID_GUILD,
        RANK_ID_TOTAL,
    }

    public RankingLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4063, RecieverRankingList_Comm);
    }

    private void RecieverRankingList_Comm(ByteArray bytes)
    {
        W2C_RANK_COMM msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_RANK_COMM>(bytes);

        // A new reply replaces any earlier one for the same rank, so only the latest list per rank
        // is kept.
        if (Singleton<GameData>.Instance.rangkingData.RankingDic.ContainsKey(msg.rank))
        {
            Singleton<GameData>.Instance.rangkingData.RankingDic[msg.rank] = msg;
        }
        else
        {
            Singleton<GameData>.Instance.rangkingData.RankingDic.Add(msg.rank, msg);
        }

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateRanking, (int)msg.rank);
    }

    public void ReqRankingList(int type)
    {
        C2W_RANK_REQ msg = new C2W_RANK_REQ();
        msg.rank = (byte)(type);
        Network.Instance.GetMsgSender().Send(msg);
    }
}
