/*
 * Discounted top-up purchase request with no body; its ID is always 1076.
 */
namespace LanveTo
{
	/// <summary>
	/// 充值折扣购买
	/// </summary>
	public class C2W_CHARGE_DISCOUNT : IMsgWriter
	{
		public C2W_CHARGE_DISCOUNT()
		{
		}
		public void Write(ByteArray bytes)
		{
		}
		public short GetProtoID()
		{
			return 1076;
		}
	}
}
