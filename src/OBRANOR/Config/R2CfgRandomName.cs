/*
 * A NameID with one MaleName and one FemaleName string, each null when absent from the data.
 */
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgRandomName : R2ConfigBase<int, R2CfgRandomName>
    {
        [ProtoMember(1)]
        public int NameID;
        [ProtoMember(2)]
        public string MaleName;
        [ProtoMember(3)]
        public string FemaleName;
    }
}
