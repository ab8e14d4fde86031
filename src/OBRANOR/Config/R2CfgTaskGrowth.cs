using System.Collections.Generic;
using ProtoBuf;

namespace OBRANOR.Config
{
	/// <summary>
	/// Protobuf table of growth tasks. The reward entries are strings, and parsing them is left to
	/// whoever reads them.
	/// </summary>
	[ProtoContract]
	public class R2CfgTaskGrowth : R2ConfigBase<int, R2CfgTaskGrowth>
	{
		/// <summary>
		/// 任务ID
		/// </summary>
		[ProtoMember(1)]
		public int theTaskId = 0;

		/// <summary>
		/// 进度显示
		/// </summary>
		[ProtoMember(2)]
		public int showProgress = 0;

		/// <summary>
		/// 值
		/// </summary>
		[ProtoMember(3)]
		public int val = 0;

		/// <summary>
		/// 任务名字
		/// </summary>
		[ProtoMember(4)]
		public string lanNameID = null;

		/// <summary>
		/// 任务描述
		/// </summary>
		[ProtoMember(5)]
		public string description = null;

		/// <summary>
		/// 任务奖励
		/// </summary>
		[ProtoMember(6)]
		public List<string> reward = null;
	}
}
