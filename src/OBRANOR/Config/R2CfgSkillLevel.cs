/*
 * Nine-field protobuf row with mp as a float and two matching action and effect groups: action1
 * with hurtEffect1, and action2 with hurtEffect2.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgSkillLevel : R2ConfigBase<int, R2CfgSkillLevel>
    {
        [ProtoMember(1)]
        public int skillID2;
        [ProtoMember(2)]
        public int roleLv;
        [ProtoMember(3)]
        public int resUpgrade;
        [ProtoMember(4)]
        public float mp;
        [ProtoMember(5)]
        public string lanDescID;
        [ProtoMember(6)]
        public string action1;
        /// <summary>
        /// Either hurtEffect list may come back null when it was stored empty.
        /// </summary>
        [ProtoMember(7)]
        public List<int> hurtEffect1;
        [ProtoMember(8)]
        public string action2;
        [ProtoMember(9)]
        public List<int> hurtEffect2;
    }
}
