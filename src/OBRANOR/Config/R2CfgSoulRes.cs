/*
 * Six int fields under tags 1 to 6, from lv through toGrade. Any missing one reads as 0, and no
 * range is checked here.
 */
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgSoulRes : R2ConfigBase<int, R2CfgSoulRes>
    {
        [ProtoMember(1)]
        public int lv;
        [ProtoMember(2)]
        public int lvExpr;
        [ProtoMember(3)]
        public int expr;
        [ProtoMember(4)]
        public int resID;
        [ProtoMember(5)]
        public int resNum;
        [ProtoMember(6)]
        public int toGrade;
    }
}
