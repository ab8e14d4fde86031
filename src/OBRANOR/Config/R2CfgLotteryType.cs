/*
 * Seven tagged fields. sTime and eTime are plain strings, so any conversion to times happens
 * outside this class; the other five are ints.
 */
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgLotteryType : R2ConfigBase<int, R2CfgLotteryType>
    {
        [ProtoMember(1)]
        public int typeId;
        [ProtoMember(2)]
        public string sTime;
        [ProtoMember(3)]
        public string eTime;
        [ProtoMember(4)]
        public int freeTime;
        [ProtoMember(5)]
        public int diamond;
        [ProtoMember(6)]
        public int lp;
        [ProtoMember(7)]
        public int drawTimes;
    }
}
