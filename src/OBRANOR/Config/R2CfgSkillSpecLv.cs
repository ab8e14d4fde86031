/*
 * Two ints, career and specLv2, a float attrPercent, and an attrIds int list that can read back
 * null when empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgSkillSpecLv : R2ConfigBase<int, R2CfgSkillSpecLv>
    {
        [ProtoMember(1)]
        public int career;
        [ProtoMember(2)]
        public int specLv2;
        [ProtoMember(3)]
        public float attrPercent;
        [ProtoMember(4)]
        public List<int> attrIds;
    }
}
