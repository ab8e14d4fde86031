/*
 * Auto-sell settings message: four single-byte flags, one per item quality colour, sent under ID
 * 1052.
 */
namespace LanveTo
{
	//自动售卖设定
	public class C2W_AUTO_SELL_SET : IMsgWriter
	{
		public byte white;
		public byte green;
		public byte blue;
		public byte purple;
		public C2W_AUTO_SELL_SET()
		{
		}
		/// <summary>
		/// The body is exactly four bytes, and this write order is the layout the bytes take.
		/// </summary>
		public void Write(ByteArray bytes)
		{
            bytes.WriteByte(white);
            bytes.WriteByte(green);
            bytes.WriteByte(blue);
            bytes.WriteByte(purple);
		}
		public short GetProtoID()
		{
			return 1052;
		}
	}
}
