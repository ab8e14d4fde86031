/*
 * Arena request with no body; its ID is always 1053.
 */
namespace LanveTo
{
	//竞技场
	public class C2W_ARENA : IMsgWriter
	{
		public C2W_ARENA()
		{
		}
		public void Write(ByteArray bytes)
		{
		}
		public short GetProtoID()
		{
			return 1053;
		}
	}
}
