/*
 * Arena state is four shorts followed by a count-prefixed list of nested INFO_ENEMY records, under
 * protocol id 10026. Each enemy's bytes are handled by that record's own Read or Write, and both
 * directions use the same field order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanveTo
{
    public class INFO_ARENA : IMsgReader,IMsgWriter
    {
        public short rank;
        public short times;
        public short buyTimes;
        public short cd;
        public List<INFO_ENEMY> enemys = new List<INFO_ENEMY>();
        public void Read(ByteArray bytes)
        {

            rank = bytes.ReadShort();
            times = bytes.ReadShort();
            buyTimes = bytes.ReadShort();
            cd = bytes.ReadShort();
            // This short count tells how many enemy records follow; a count of 0 leaves enemys
            // unchanged.
            var enemysCount = bytes.ReadShort();
            for (var i = 0; i < enemysCount; ++i)
            {
                INFO_ENEMY enemy = new INFO_ENEMY();
                enemy.Read(bytes);
                // Read appends to enemys without clearing it first, so reading twice into one
                // instance keeps the earlier entries.
                enemys.Add(enemy);
            }
        }

        public void Write(ByteArray bytes)
        {

            bytes.WriteShort(rank);
            bytes.WriteShort(times);
            bytes.WriteShort(buyTimes);
            bytes.WriteShort(cd);
            // The count is written first so that Read's loop knows how many INFO_ENEMY blocks to
            // consume.
            bytes.WriteShort((short)enemys.Count);
            for (int i = 0; i < enemys.Count; ++i)
            {
                enemys[i].Write(bytes);
            }
        }

        public short GetProtoID()
        {
            return 10026;
        }
    }
}
