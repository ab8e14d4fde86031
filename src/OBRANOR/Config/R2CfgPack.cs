/*
 * Same nineteen fields, types and tags as R2CfgEquipment, with four strings at tags 2 to 5 and
 * ints at every other tag. It is declared as a separate type with its own base instantiation.
 */
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgPack : R2ConfigBase<int, R2CfgPack>
    {
        /// <summary>
        /// Keeping these tags in step with R2CfgEquipment keeps the two layouts identical; changing
        /// one side alone breaks that.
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
