/*
 * Holds one boss row as a protobuf-net contract: twenty-one public fields, each bound to a fixed
 * wire tag from 1 to 21. The base type is instantiated with int as its first type argument and the
 * class itself as its second. The class declares only fields, so an unset int reads back as 0.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgBoss : R2ConfigBase<int, R2CfgBoss>
    {
        /// <summary>
        /// Tags identify fields on the wire, so renumbering or reusing one makes data written under
        /// the old numbers load into the wrong field or be dropped.
        /// </summary>
        [ProtoMember(1)]
        public int nID;
        [ProtoMember(2)]
        public string strName;
        [ProtoMember(3)]
        public string strIcon;
        [ProtoMember(4)]
        public string strDesc;
        [ProtoMember(5)]
        public int nLevel;
        [ProtoMember(6)]
        public int nHp;
        [ProtoMember(7)]
        public int nMp;
        [ProtoMember(8)]
        public int nMinAtk;
        [ProtoMember(9)]
        public int nMaxAtk;
        [ProtoMember(10)]
        public int nDef;
        [ProtoMember(11)]
        public int nHit;
        [ProtoMember(12)]
        public int nDod;
        [ProtoMember(13)]
        public int nCri;
        [ProtoMember(14)]
        public int nCR;
        [ProtoMember(15)]
        public int nSpeed;
        [ProtoMember(16)]
        public int nBld;
        [ProtoMember(17)]
        public int nDR;
        [ProtoMember(18)]
        public int nArP;
        /// <summary>
        /// protobuf-net writes nothing for an empty list, so a row with no skills can read back as
        /// null rather than as an empty list.
        /// </summary>
        [ProtoMember(19)]
        public List<int> nSkill;
        [ProtoMember(20)]
        public int nDropID;
        [ProtoMember(21)]
        public int nGold;
    }
}
