/*
 * Nine int fields under protobuf tags 1 to 9. Values are stored as given; the class itself
 * enforces no range on any of them, luck and maxLuck included.
 */
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgGem : R2ConfigBase<int, R2CfgGem>
    {
        [ProtoMember(1)]
        public int itemID;
        [ProtoMember(2)]
        public int fromID;
        [ProtoMember(3)]
        public int fromNum;
        [ProtoMember(4)]
        public int gold;
        [ProtoMember(5)]
        public int luck;
        [ProtoMember(6)]
        public int maxLuck;
        [ProtoMember(7)]
        public int toID;
        [ProtoMember(8)]
        public int toNum;
        [ProtoMember(9)]
        public int targetID;
    }
}
