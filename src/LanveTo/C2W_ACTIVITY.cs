/*
 * Activity status request with no body; its ID is always 1080.
 */
namespace LanveTo
{
	//活动状态
	public class C2W_ACTIVITY : IMsgWriter
	{
		public C2W_ACTIVITY()
		{
		}
		public void Write(ByteArray bytes)
		{
		}
		public short GetProtoID()
		{
			return 1080;
		}
	}
}
