/*
 * Pairs a day number with a list of reward strings, both under fixed protobuf tags.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgCheckInDay : R2ConfigBase<int, R2CfgCheckInDay>
    {
        [ProtoMember(1)]
        public int day;
        [ProtoMember(2)]
        public List<string> reward;
    }
}
