/*
 * Pairs an int noticeID with a string lanNameID under protobuf tags 1 and 2.
 */
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgMsgPlayer : R2ConfigBase<int, R2CfgMsgPlayer>
    {
        [ProtoMember(1)]
        public int noticeID;
        [ProtoMember(2)]
        public string lanNameID;
    }
}
