/*
 * Skill row of seven tagged fields: ints for skillId, career, skillType and openLv, and the
 * strings lanNameID, skillIcon and lanTextID.
 */
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgSkill : R2ConfigBase<int, R2CfgSkill>
    {
        [ProtoMember(1)]
        public int skillId;
        [ProtoMember(2)]
        public int career;
        [ProtoMember(3)]
        public string lanNameID;
        [ProtoMember(4)]
        public string skillIcon;
        [ProtoMember(5)]
        public int skillType;
        [ProtoMember(6)]
        public int openLv;
        [ProtoMember(7)]
        public string lanTextID;
    }
}
