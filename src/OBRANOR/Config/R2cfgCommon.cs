/*
 * String-keyed table of id and value pairs, stored via protobuf-net.
 */
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2cfgCommon : R2ConfigBase<string, R2cfgCommon>
	{
		[ProtoMember(1)]
		public string id = null;
		[ProtoMember(2)]
		public string value = null;
	}
}
