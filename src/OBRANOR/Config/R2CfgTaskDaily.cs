/*
 * One daily task row in an int-keyed protobuf-net table; the ProtoMember tags, not the field
 * names, fix the data layout.
 */
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgTaskDaily : R2ConfigBase<int, R2CfgTaskDaily>
	{
		[ProtoMember(1)]
		public int taskId = 0;
        [ProtoMember(2)]
		public int maxCount = 0;
		[ProtoMember(3)]
		public string lanNameID = null;
		[ProtoMember(4)]
		public string description = null;
		[ProtoMember(5)]
		public int liveness = 0;
		[ProtoMember(6)]
		public int windowID = 0;
	}
}
