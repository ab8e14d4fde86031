/*
 * Describes one buff row as a protobuf-net contract with five tagged fields, with int as the
 * base's first type argument.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgBuff : R2ConfigBase<int, R2CfgBuff>
    {
        [ProtoMember(1)]
        public int buffId;
        [ProtoMember(2)]
        public string lanNameID;
        [ProtoMember(3)]
        public string buffIcon;
        [ProtoMember(4)]
        public int buffFlag;
        /// <summary>
        /// May deserialize as null when no values were stored.
        /// </summary>
        [ProtoMember(5)]
        public List<int> effect;
    }
}
