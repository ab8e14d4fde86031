using System.Collections.Generic;
using ProtoBuf;

namespace OBRANOR.Config
{
    /// <summary>
    /// Arena reward row keyed 1..n without gaps. Tags are fixed.
    /// </summary>
    [ProtoContract]
    public class R2CfgArenaReward : R2ConfigBase<int, R2CfgArenaReward>
    {
        [ProtoMember(1)]
        public int id;
        /// <summary>
        /// The rank range this row covers: rank[0] to rank[1], both inclusive.
        /// </summary>
        [ProtoMember(2)]
        public List<int> rank;
        [ProtoMember(3)]
        public int diamond;
        [ProtoMember(4)]
        public int honor;
        [ProtoMember(5)]
        public int soul;
    }
}
