/*
 * Auto-sell info request with no body; its ID is always 1051.
 */
namespace LanveTo
{
	//自动售卖信息
	public class C2W_AUTO_SELL_INFO : IMsgWriter
	{
		public C2W_AUTO_SELL_INFO()
		{
		}
		public void Write(ByteArray bytes)
		{
		}
		public short GetProtoID()
		{
			return 1051;
		}
	}
}
