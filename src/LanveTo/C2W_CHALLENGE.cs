/*
 * Arena challenge request with an int account ID and a short rank; ID 1054.
 */
namespace LanveTo
{
	//竞技挑战
	public class C2W_CHALLENGE : IMsgWriter
	{
		public int accId;
		public short rank;
		public C2W_CHALLENGE()
		{
		}
		/// <summary>
		/// accId is written before rank, so the body is an int then a short.
		/// </summary>
		public void Write(ByteArray bytes)
		{
            bytes.WriteInt(accId);
            bytes.WriteShort(rank);
		}
		public short GetProtoID()
		{
			return 1054;
		}
	}
}
