/*
 * Defines one item row as twenty-one protobuf-net fields. Text appears both as ID strings
 * (lanNameID, lanDescID) and as plain name and des strings. All other fields are ints, except the
 * rdmAttr list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgItem : R2ConfigBase<int, R2CfgItem>
    {
        [ProtoMember(1)]
        public int itemID;
        [ProtoMember(2)]
        public string lanNameID;
        [ProtoMember(3)]
        public string name;
        [ProtoMember(4)]
        public string lanDescID;
        [ProtoMember(5)]
        public string des;
        [ProtoMember(6)]
        public string icon;
        [ProtoMember(7)]
        public int jobType;
        [ProtoMember(8)]
        public int typeID;
        [ProtoMember(9)]
        public int subType;
        [ProtoMember(10)]
        public int bodyParts;
        [ProtoMember(11)]
        public int price;
        [ProtoMember(12)]
        public int quality;
        [ProtoMember(13)]
        public int lv;
        /// <summary>
        /// The two main attributes are stored as flat ID and value pairs at tags 14 to 17 rather
        /// than as a list, so an item holds at most two.
        /// </summary>
        [ProtoMember(14)]
        public int mainAttrID1;
        [ProtoMember(15)]
        public int mainAttrVal1;
        [ProtoMember(16)]
        public int mainAttrID2;
        [ProtoMember(17)]
        public int mainAttrVal2;
        /// <summary>
        /// rdmAttr can come back null when it was written with no entries.
        /// </summary>
        [ProtoMember(18)]
        public List<int> rdmAttr;
        [ProtoMember(19)]
        public int usefulTime;
        [ProtoMember(20)]
        public int stack;
        [ProtoMember(21)]
        public int ItemFrom;
    }
}
