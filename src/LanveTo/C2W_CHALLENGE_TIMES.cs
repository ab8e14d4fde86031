/*
 * Challenge count purchase request with no body; its ID is always 1055.
 */
namespace LanveTo
{
	//竞技挑战次数购买
	public class C2W_CHALLENGE_TIMES : IMsgWriter
	{
		public C2W_CHALLENGE_TIMES()
		{
		}
		public void Write(ByteArray bytes)
		{
		}
		public short GetProtoID()
		{
			return 1055;
		}
	}
}
