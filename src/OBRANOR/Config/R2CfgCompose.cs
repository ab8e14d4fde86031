/*
 * Three protobuf-tagged ints: itemID, a count fromNum and targetID. None has a default, so an
 * absent tag reads back as 0.
 */
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgCompose : R2ConfigBase<int, R2CfgCompose>
    {
        [ProtoMember(1)]
        public int itemID;
        [ProtoMember(2)]
        public int fromNum;
        [ProtoMember(3)]
        public int targetID;
    }
}
