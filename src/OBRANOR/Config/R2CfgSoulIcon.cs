/*
 * Holds an int Key and a soulIcon list of strings; the list may deserialize as null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgSoulIcon : R2ConfigBase<int, R2CfgSoulIcon>
    {
        [ProtoMember(1)]
        public int Key;
        [ProtoMember(2)]
        public List<string> soulIcon;
    }
}
