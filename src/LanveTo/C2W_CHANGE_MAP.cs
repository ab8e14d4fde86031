/*
 * Scene change notice whose body is one short, the target map ID; ID 1006.
 */
namespace LanveTo
{
	//通知切换场景
	public class C2W_CHANGE_MAP : IMsgWriter
	{
		public short mapId;
		public C2W_CHANGE_MAP()
		{
		}
		public void Write(ByteArray bytes)
		{
            bytes.WriteShort(mapId);
		}
		public short GetProtoID()
		{
			return 1006;
		}
	}
}
