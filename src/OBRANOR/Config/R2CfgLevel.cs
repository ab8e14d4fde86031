/*
 * Level row with an int nBoss, and with strMonster and strMerc kept as single strings, not lists,
 * under tags 1 to 5.
 */
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgLevel : R2ConfigBase<int, R2CfgLevel>
    {
        [ProtoMember(1)]
        public int nID;
        [ProtoMember(2)]
        public string strName;
        [ProtoMember(3)]
        public int nBoss;
        [ProtoMember(4)]
        public string strMonster;
        [ProtoMember(5)]
        public string strMerc;
    }
}
