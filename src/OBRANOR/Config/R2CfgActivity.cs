using System.Collections.Generic;
using ProtoBuf;

namespace OBRANOR.Config
{
    /// <summary>
    /// Activity board row keyed by activity id. Tags are fixed.
    /// </summary>
    [ProtoContract]
    public class R2CfgActivity : R2ConfigBase<int, R2CfgActivity>
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public string lanNameID;
        [ProtoMember(3)]
        public string content;
        [ProtoMember(4)]
        public int position;
        [ProtoMember(5)]
        public int typeId;
        [ProtoMember(6)]
        public string picture;
        [ProtoMember(7)]
        public string tips;
        /// <summary>
        /// Item ids shown as the tile's icons. This may be null when empty.
        /// </summary>
        [ProtoMember(8)]
        public List<int> icon;
    }
}
