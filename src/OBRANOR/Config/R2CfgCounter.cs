/*
 * Two tagged ints; a missing field deserializes to 0, the int default.
 */
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgCounter : R2ConfigBase<int, R2CfgCounter>
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public int diamondRush;
    }
}
