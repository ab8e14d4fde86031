/*
 * Mercenary row of twelve protobuf fields. skills, attrs and extraAttrs are lists of strings,
 * while unlockStar is a list of ints, so any structure inside those strings has to be parsed
 * elsewhere.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgMercenary : R2ConfigBase<int, R2CfgMercenary>
    {
        [ProtoMember(1)]
        public int mercenaryID;
        [ProtoMember(2)]
        public int career;
        [ProtoMember(3)]
        public string name;
        [ProtoMember(4)]
        public string lanNameID;
        [ProtoMember(5)]
        public int oriStar;
        /// <summary>
        /// Nothing in this class keeps skills and unlockStar at equal lengths.
        /// </summary>
        [ProtoMember(6)]
        public List<string> skills;
        [ProtoMember(7)]
        public List<int> unlockStar;
        [ProtoMember(8)]
        public List<string> attrs;
        [ProtoMember(9)]
        public string icon;
        [ProtoMember(10)]
        public string animation;
        [ProtoMember(11)]
        public List<string> extraAttrs;
        [ProtoMember(12)]
        public string model;
    }
}
