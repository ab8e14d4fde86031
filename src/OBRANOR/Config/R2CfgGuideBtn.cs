/*
 * One protobuf row of an int id plus two strings, btnName and btnPath, under tags 1 to 3.
 */
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgGuideBtn : R2ConfigBase<int, R2CfgGuideBtn>
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public string btnName;
        [ProtoMember(3)]
        public string btnPath;
    }
}
