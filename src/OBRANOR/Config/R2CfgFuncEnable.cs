/*
 * Gathers per-function conditions under eight protobuf tags: four int values next to text ID and
 * tip strings. An unset int deserializes as 0, so a reader can't tell a stored 0 from a missing
 * value.
 */
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgFuncEnable : R2ConfigBase<int, R2CfgFuncEnable>
    {
        [ProtoMember(1)]
        public int funcId;
        [ProtoMember(2)]
        public string lanDescID;
        [ProtoMember(3)]
        public int roleLv;
        [ProtoMember(4)]
        public int mapId;
        [ProtoMember(5)]
        public int vipLv;
        [ProtoMember(6)]
        public int taskId;
        [ProtoMember(7)]
        public string disableTip;
        [ProtoMember(8)]
        public string enableTip;
    }
}
