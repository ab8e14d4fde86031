/*
 * An id, an int medal and otherRes as a list of strings, under tags 1 to 3; otherRes may read back
 * null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgMercenaryUpgrade : R2ConfigBase<int, R2CfgMercenaryUpgrade>
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public int medal;
        [ProtoMember(3)]
        public List<string> otherRes;
    }
}
