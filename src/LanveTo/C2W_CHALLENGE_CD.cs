/*
 * Challenge cooldown purchase request with no body; its ID is always 1056.
 */
namespace LanveTo
{
	//竞技挑战CD购买
	public class C2W_CHALLENGE_CD : IMsgWriter
	{
		public C2W_CHALLENGE_CD()
		{
		}
		public void Write(ByteArray bytes)
		{
		}
		public short GetProtoID()
		{
			return 1056;
		}
	}
}
