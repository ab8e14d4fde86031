/*
 * Same two-field layout as R2CfgMsgPlayer, declared as its own type.
 */
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgMsgSys : R2ConfigBase<int, R2CfgMsgSys>
    {
        [ProtoMember(1)]
        public int noticeID;
        [ProtoMember(2)]
        public string lanNameID;
    }
}
