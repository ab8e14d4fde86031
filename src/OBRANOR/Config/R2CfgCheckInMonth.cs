/*
 * Same two-field shape as R2CfgCheckInDay, with date in place of day at tag 1.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgCheckInMonth : R2ConfigBase<int, R2CfgCheckInMonth>
    {
        [ProtoMember(1)]
        public int date;
        [ProtoMember(2)]
        public List<string> reward;
    }
}
