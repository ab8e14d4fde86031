/*
 * A text row whose base type takes string, not int, as its first type argument. Besides lanTextID
 * it holds eight string columns, lan_zh through lan_ru, under tags 2 to 9; a column left unset
 * deserializes as null.
 */
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgLanText : R2ConfigBase<string, R2CfgLanText>
    {
        [ProtoMember(1)]
        public string lanTextID;
        [ProtoMember(2)]
        public string lan_zh;
        [ProtoMember(3)]
        public string lan_en;
        [ProtoMember(4)]
        public string lan_ge;
        [ProtoMember(5)]
        public string lan_fr;
        [ProtoMember(6)]
        public string lan_sp;
        [ProtoMember(7)]
        public string lan_al;
        [ProtoMember(8)]
        public string lan_po;
        [ProtoMember(9)]
        public string lan_ru;
    }
}
