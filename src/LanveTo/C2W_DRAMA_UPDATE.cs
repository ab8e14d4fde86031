/*
 * Story update notice whose body is one short, the map ID; its ID is 1093.
 */
namespace LanveTo
{
	//剧情更新通知
	public class C2W_DRAMA_UPDATE : IMsgWriter
	{
		public short mapId;
		public C2W_DRAMA_UPDATE()
		{
		}
		public void Write(ByteArray bytes)
		{
            bytes.WriteShort(mapId);
		}
		public short GetProtoID()
		{
			return 1093;
		}
	}
}
