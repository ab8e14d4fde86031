using System.Collections.Generic;
using ProtoBuf;

namespace OBRANOR.Config
{
	/// <summary>
	/// Protobuf table for enhancement levels. The comment marks 1 as 100%, so the rates are
	/// fractions of one.
	/// </summary>
	[ProtoContract]
	public class R2CfgStrengthen : R2ConfigBase<int, R2CfgStrengthen>
	{
		/// <summary>
		/// 强化等级
		/// </summary>
		[ProtoMember(1)]
		public int strenLv = 0;

		/// <summary>
		/// 每次三件装备成功率 (强化:强化概率) 1=100%
		/// </summary>
		[ProtoMember(2)]
		public List<float> strenRate;

		/// <summary>
		/// 每件装备直接强化单件成功率
		/// </summary>
		[ProtoMember(3)]
		public List<float> strenRate_onetime;
	}
}
