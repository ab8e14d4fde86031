/*
 * Sends VIP experience purchase requests by index; the constructor registers no reply handler.
 */
using LanveTo;
using LitJson;
using ProtoBuf;

public class VipLogic : Singleton<VipLogic> {

	#region 请求------------------
	public VipLogic()
	{
	}

	public void SendBuyVip(byte index)
	{
		C2W_ROLE_BUY_VIP_EXPR msg = new C2W_ROLE_BUY_VIP_EXPR();
		// The index goes out unchanged as the message id.
		msg.id = index;
		Network.Instance.GetMsgSender().Send(msg);
		UnityEngine.Debug.Log("----------------   send SendChargeInfo  ---------------");			  
	}
	#endregion
}
