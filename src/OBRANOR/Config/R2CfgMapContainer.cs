/*
 * Container row with two matching string-plus-list pairs: background with mapList, and
 * eliteBackground with eliteMapList.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgMapContainer : R2ConfigBase<int, R2CfgMapContainer>
    {
        [ProtoMember(1)]
        public int containerId;
        [ProtoMember(2)]
        public string lanNameID;
        [ProtoMember(3)]
        public string background;
        [ProtoMember(4)]
        public int index;
        /// <summary>
        /// Both int lists can deserialize as null when they were written empty.
        /// </summary>
        [ProtoMember(5)]
        public List<int> mapList;
        [ProtoMember(6)]
        public string eliteBackground;
        [ProtoMember(7)]
        public List<int> eliteMapList;
    }
}
