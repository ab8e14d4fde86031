/*
 * Heartbeat message with no body; its ID is always 505.
 */
namespace LanveTo
{
	//玩家游戏心跳
	public class C2G_PLAYER_HEARTBEAT : IMsgWriter
	{
		public C2G_PLAYER_HEARTBEAT()
		{
		}
		public void Write(ByteArray bytes)
		{
		}
		public short GetProtoID()
		{
			return 505;
		}
	}
}
