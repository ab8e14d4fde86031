using System.Collections.Generic;
using ProtoBuf;

namespace OBRANOR.Config
{
	/// <summary>
	/// Protobuf table of liveness rewards. Each VIP tier has its own reward list, vip1 through
	/// vip10.
	/// </summary>
	[ProtoContract]
	public class R2CfgTaskLiveness : R2ConfigBase<int, R2CfgTaskLiveness>
	{
		/// <summary>
		/// 任务ID
		/// </summary>
		[ProtoMember(1)]
		public int taskId = 0;

		/// <summary>
		/// 目标任务数
		/// </summary>
		[ProtoMember(2)]
		public int taskVal = 0;

		/// <summary>
		/// 任务描述
		/// </summary>
		[ProtoMember(3)]
		public string lanNameID = null;

		/// <summary>
		/// 任务奖励
		/// </summary>
		[ProtoMember(4)]
		public List<string> reward;

		/// <summary>
		/// VIP1奖励
		/// </summary>
		[ProtoMember(5)]
		public List<string> vip1 = null;

		/// <summary>
		/// VIP2奖励
		/// </summary>
		[ProtoMember(6)]
		public List<string> vip2 = null;

		/// <summary>
		/// VIP3奖励
		/// </summary>
		[ProtoMember(7)]
		public List<string> vip3 = null;

		/// <summary>
		/// VIP4奖励
		/// </summary>
		[ProtoMember(8)]
		public List<string> vip4 = null;

		/// <summary>
		/// VIP5奖励
		/// </summary>
		[ProtoMember(9)]
		public List<string> vip5 = null;

		/// <summary>
		/// VIP6奖励
		/// </summary>
		[ProtoMember(10)]
		public List<string> vip6 = null;

		/// <summary>
		/// VIP7奖励
		/// </summary>
		[ProtoMember(11)]
		public List<string> vip7 = null;

		/// <summary>
		/// VIP8奖励
		/// </summary>
		[ProtoMember(12)]
		public List<string> vip8 = null;

		/// <summary>
		/// VIP9奖励
		/// </summary>
		[ProtoMember(13)]
		public List<string> vip9 = null;

		/// <summary>
		/// VIP10奖励
		/// </summary>
		[ProtoMember(14)]
		public List<string> vip10 = null;

		/// <summary>
		/// 活跃度
		/// </summary>
		[ProtoMember(15)]
		public int liveness = 0;
	}
}
