/*
 * Soul row: an int key plus two attribute slots, each made of an int ID and two floats
 * (mainAttrFixedVal and mainAttrVal), at tags 2 to 4 and 5 to 7.
 */
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgSoul : R2ConfigBase<int, R2CfgSoul>
    {
        [ProtoMember(1)]
        public int key;
        [ProtoMember(2)]
        public int mainAttrID1;
        /// <summary>
        /// The float fields travel as 32-bit values on the wire, so they keep only float precision.
        /// </summary>
        [ProtoMember(3)]
        public float mainAttrFixedVal1;
        [ProtoMember(4)]
        public float mainAttrVal1;
        [ProtoMember(5)]
        public int mainAttrID2;
        [ProtoMember(6)]
        public float mainAttrFixedVal2;
        [ProtoMember(7)]
        public float mainAttrVal2;
    }
}
