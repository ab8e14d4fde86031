/*
 * An id, an int type, a timeList of ints and a lanID string; timeList may deserialize as null when
 * it was stored empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgNotification : R2ConfigBase<int, R2CfgNotification>
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public int type;
        [ProtoMember(3)]
        public List<int> timeList;
        [ProtoMember(4)]
        public string lanID;
    }
}
