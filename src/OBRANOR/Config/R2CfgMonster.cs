/*
 * Monster row of nine tagged fields. attr is a string list and skills is an int list, while
 * preSkill is a separate single int at tag 8.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgMonster : R2ConfigBase<int, R2CfgMonster>
    {
        [ProtoMember(1)]
        public int monsterId;
        [ProtoMember(2)]
        public string lanNameID;
        [ProtoMember(3)]
        public string strIcon;
        [ProtoMember(4)]
        public int lv;
        [ProtoMember(5)]
        public int mType;
        /// <summary>
        /// attr and skills may read back null when written empty.
        /// </summary>
        [ProtoMember(6)]
        public List<string> attr;
        [ProtoMember(7)]
        public List<int> skills;
        [ProtoMember(8)]
        public int preSkill;
        [ProtoMember(9)]
        public string animation;
    }
}
