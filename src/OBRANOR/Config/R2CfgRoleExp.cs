/*
 * Maps an int lv to an int lvexp, under two protobuf tags.
 */
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgRoleExp : R2ConfigBase<int, R2CfgRoleExp>
    {
        [ProtoMember(1)]
        public int lv;
        [ProtoMember(2)]
        public int lvexp;
    }
}
