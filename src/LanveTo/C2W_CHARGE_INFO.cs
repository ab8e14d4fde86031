/*
 * Top-up info request with no body; its ID is always 1075.
 */
namespace LanveTo
{
	//信息请求
	public class C2W_CHARGE_INFO : IMsgWriter
	{
		public C2W_CHARGE_INFO()
		{
		}
		public void Write(ByteArray bytes)
		{
		}
		public short GetProtoID()
		{
			return 1075;
		}
	}
}
