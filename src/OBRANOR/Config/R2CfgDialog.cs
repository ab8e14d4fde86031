/*
 * One dialog row as a protobuf-net contract; IsLeft is stored as an int rather than a bool, and
 * ContentID is a string.
 */
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgDialog : R2ConfigBase<int, R2CfgDialog>
    {
        [ProtoMember(1)]
        public int DialogID;
        [ProtoMember(2)]
        public string Avatar;
        [ProtoMember(3)]
        public int IsLeft;
        [ProtoMember(4)]
        public string ContentID;
    }
}
