/*
 * One map row in twenty-three protobuf-net fields that mix ints, strings and five int lists. preId
 * is a list while nextId is a single int, so a row can hold several preId values but only one
 * nextId.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgMap : R2ConfigBase<int, R2CfgMap>
    {
        [ProtoMember(1)]
        public int mapId;
        [ProtoMember(2)]
        public int mapType;
        [ProtoMember(3)]
        public int index;
        [ProtoMember(4)]
        public string lanNameID;
        [ProtoMember(5)]
        public int ContainerID;
        [ProtoMember(6)]
        public List<int> preId;
        [ProtoMember(7)]
        public int nextId;
        /// <summary>
        /// sPointX and sPointY are separate ints at tags 8 and 9, not a combined point.
        /// </summary>
        [ProtoMember(8)]
        public int sPointX;
        [ProtoMember(9)]
        public int sPointY;
        [ProtoMember(10)]
        public string scene;
        [ProtoMember(11)]
        public string sceneFX;
        [ProtoMember(12)]
        public int score;
        [ProtoMember(13)]
        public int avgTime;
        [ProtoMember(14)]
        public int expr;
        [ProtoMember(15)]
        public int gold;
        /// <summary>
        /// monsterList and monsters are distinct tags, 16 and 18; either list may read back null if
        /// it was stored empty.
        /// </summary>
        [ProtoMember(16)]
        public List<int> monsterList;
        [ProtoMember(17)]
        public int idleCnt;
        [ProtoMember(18)]
        public List<int> monsters;
        [ProtoMember(19)]
        public string bossHead;
        [ProtoMember(20)]
        public int medalRate;
        [ProtoMember(21)]
        public string BossIcon;
        [ProtoMember(22)]
        public int BGM;
        [ProtoMember(23)]
        public List<int> Dialogs;
    }
}
