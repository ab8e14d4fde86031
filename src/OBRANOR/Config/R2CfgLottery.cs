/*
 * One row of four protobuf-tagged ints: id, awardType, awardId and awardNum, each 0 when absent.
 */
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgLottery : R2ConfigBase<int, R2CfgLottery>
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public int awardType;
        [ProtoMember(3)]
        public int awardId;
        [ProtoMember(4)]
        public int awardNum;
    }
}
