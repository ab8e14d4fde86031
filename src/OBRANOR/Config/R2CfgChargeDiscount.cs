/*
 * One protobuf-net row of three tagged fields; cost alone is a float, encoded as 32 bits.
 */
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgChargeDiscount : R2ConfigBase<int, R2CfgChargeDiscount>
    {
        [ProtoMember(1)]
        public int index;
        [ProtoMember(2)]
        public float cost;
        [ProtoMember(3)]
        public int basicNum;
    }
}
