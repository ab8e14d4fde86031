/*
 * An effect row made of strings, ints and an int list under tags 1 to 7, read and written by
 * protobuf-net.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgEffect : R2ConfigBase<int, R2CfgEffect>
    {
        [ProtoMember(1)]
        public int effectID;
        [ProtoMember(2)]
        public string effectName;
        [ProtoMember(3)]
        public string hangType;
        [ProtoMember(4)]
        public int actType;
        [ProtoMember(5)]
        public int layer;
        /// <summary>
        /// The code here fixes no length for position, and an empty list can come back null.
        /// </summary>
        [ProtoMember(6)]
        public List<int> position;
        [ProtoMember(7)]
        public int flipX;
    }
}
