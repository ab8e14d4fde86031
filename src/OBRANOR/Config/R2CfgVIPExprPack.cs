using ProtoBuf;

namespace OBRANOR.Config
{
	/// <summary>
	/// Protobuf table of VIP gift packs. expr is the cumulative top-up threshold and diamond is the
	/// purchase price.
	/// </summary>
	[ProtoContract]
	public class R2CfgVIPExprPack : R2ConfigBase<int, R2CfgVIPExprPack>
	{
		/// <summary>
		/// 礼包图标
		/// </summary>
		[ProtoMember(1)]
		public int packId = 0;

		/// <summary>
		/// 需要累计充值钻数
		/// </summary>
		[ProtoMember(2)]
		public int expr = 0;

		/// <summary>
		/// 购买需要钻数
		/// </summary>
		[ProtoMember(3)]
		public int diamond = 0;
	}
}
