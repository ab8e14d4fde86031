/*
 * Compose request whose body is one short, the item ID; its ID is 1063.
 */
namespace LanveTo
{
	//请求合成
	public class C2W_COMPOSE : IMsgWriter
	{
		public short itemId;
		public C2W_COMPOSE()
		{
		}
		public void Write(ByteArray bytes)
		{
            bytes.WriteShort(itemId);
		}
		public short GetProtoID()
		{
			return 1063;
		}
	}
}
