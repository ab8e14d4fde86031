/*
 * Sends the player's auto-sell choice for each of four item qualities and stores the auto-sell
 * settings the server returns in GameData.
 */
using LanveTo;
using LitJson;
using UnityEngine;
using OBRANOR;
using ProtoBuf;

public class SettingLogic : Singleton<SettingLogic>
{
    public SettingLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4066, ReceiveSellMsg);
    }

    public void Init()
    {
    }

    /// <summary>
    /// Received settings overwrite GameData through SetSellData; no event is raised here.
    /// </summary>
    private void ReceiveSellMsg(ByteArray bytes)
    {
        W2C_AUTO_SELL msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_AUTO_SELL>(bytes);
        Singleton<GameData>.Instance.settingData.SetSellData(msg);
    }

    #region 请求
    /// <summary>
    /// 请求自动卖设置
    /// </summary>
    public void ReqSetSell(bool white, bool green, bool blue, bool purple)
    {
        C2W_AUTO_SELL_SET msg = new C2W_AUTO_SELL_SET();
        // Each flag is encoded as byte 1 for true and 0 for false.
        msg.white = (byte)(white ? 1 : 0);
        msg.green = (byte)(green ? 1 : 0);
        msg.blue = (byte)(blue ? 1 : 0);
        msg.purple = (byte)(purple ? 1 : 0);
        Network.Instance.GetMsgSender().Send(msg);
	}
 #endregion
}
