/*
 * Two tagged ints, nodeId and damageType, each reading as 0 when missing.
 */
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgSkillNodeType : R2ConfigBase<int, R2CfgSkillNodeType>
    {
        [ProtoMember(1)]
        public int nodeId;
        [ProtoMember(2)]
        public int damageType;
    }
}
