/*
 * Bag expansion request with no body; its ID is always 1005.
 */
namespace LanveTo
{
	//包裹扩展
	public class C2W_BAG_EXPAND : IMsgWriter
	{
		public C2W_BAG_EXPAND()
		{
		}
		public void Write(ByteArray bytes)
		{
		}
		public short GetProtoID()
		{
			return 1005;
		}
	}
}
