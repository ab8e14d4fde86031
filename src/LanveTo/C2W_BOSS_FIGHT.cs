/*
 * Boss fight request whose body is one short, the map ID; ID 1007.
 */
namespace LanveTo
{
	//BOOS战
	public class C2W_BOSS_FIGHT : IMsgWriter
	{
		public short mapId;
		public C2W_BOSS_FIGHT()
		{
		}
		public void Write(ByteArray bytes)
		{
            bytes.WriteShort(mapId);
		}
		public short GetProtoID()
		{
			return 1007;
		}
	}
}
