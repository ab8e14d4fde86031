/*
 * Describes one equipment row as nineteen protobuf-net tagged fields: four strings, then fifteen
 * ints. R2CfgPack declares the same names, types and tags, so a row serialized from one type reads
 * into the other field for field.
 */
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgEquipment : R2ConfigBase<int, R2CfgEquipment>
    {
        /// <summary>
        /// Tags 1 to 19 must stay fixed, because shifting one moves every stored value into a
        /// different field.
        /// </summary>
        [ProtoMember(1)]
        public int iID;
        [ProtoMember(2)]
        public string strName;
        [ProtoMember(3)]
        public string strDes;
        [ProtoMember(4)]
        public string strText;
        [ProtoMember(5)]
        public string strIcon;
        [ProtoMember(6)]
        public int iParts;
        [ProtoMember(7)]
        public int iLevel;
        [ProtoMember(8)]
        public int iTime;
        [ProtoMember(9)]
        public int iWay;
        [ProtoMember(10)]
        public int iUnlock;
        [ProtoMember(11)]
        public int iEffect;
        [ProtoMember(12)]
        public int iNumber;
        [ProtoMember(13)]
        public int iCompose;
        [ProtoMember(14)]
        public int iComposeNumber;
        [ProtoMember(15)]
        public int iLevelup;
        [ProtoMember(16)]
        public int iLevelupLimit;
        [ProtoMember(17)]
        public int iDecompose;
        [ProtoMember(18)]
        public int iDecomposeLevel;
        [ProtoMember(19)]
        public int iDecomposeNumber;
    }
}
