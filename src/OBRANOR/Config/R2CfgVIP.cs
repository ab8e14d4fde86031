using System.Collections.Generic;
using ProtoBuf;

namespace OBRANOR.Config
{
	/// <summary>
	/// Protobuf table of VIP levels. Each row maps a level to the diamonds needed and a list of
	/// rights strings.
	/// </summary>
	[ProtoContract]
	public class R2CfgVIP : R2ConfigBase<int, R2CfgVIP>
	{
		/// <summary>
		/// VIP等级
		/// </summary>
		[ProtoMember(1)]
		public int vipLv = 0;

		/// <summary>
		/// 需要充值多少累计钻
		/// </summary>
		[ProtoMember(2)]
		public int expr = 0;

		/// <summary>
		/// 该VIP等级所能享受的VIP特权
		/// </summary>
		[ProtoMember(3)]
		public List<string> rights;
	}
}
