/*
 * Top-up request whose body is one byte, the lv value; ID 1074.
 */
namespace LanveTo
{
	//请求充值
	public class C2W_CHARGE : IMsgWriter
	{
		public byte lv;
		public C2W_CHARGE()
		{
		}
		public void Write(ByteArray bytes)
		{
            bytes.WriteByte(lv);
		}
		public short GetProtoID()
		{
			return 1074;
		}
	}
}
