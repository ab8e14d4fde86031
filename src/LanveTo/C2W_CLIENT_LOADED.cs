/*
 * Client-loaded notice whose body is one byte, ltype; its ID is always 1002.
 */
namespace LanveTo
{
	//客户端已加载通知
	public class C2W_CLIENT_LOADED : IMsgWriter
	{
		public byte ltype;
		public C2W_CLIENT_LOADED()
		{
		}
		public void Write(ByteArray bytes)
		{
            bytes.WriteByte(ltype);
		}
		public short GetProtoID()
		{
			return 1002;
		}
	}
}
