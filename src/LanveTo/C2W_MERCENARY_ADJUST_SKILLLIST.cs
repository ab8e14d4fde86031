/*
 * Serializes a mercenary id followed by a count-prefixed list of skill values, all written as
 * shorts, under protocol id 1046.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanveTo
{
    public class C2W_MERCENARY_ADJUST_SKILLLIST : IMsgWriter
    {
        public short mercenaryId;
        public List<short> skillSeq = new List<short>();
        public void Write(ByteArray bytes)
        {
            bytes.WriteShort(mercenaryId);
            // The length prefix tells a reader how many shorts follow; for example, skillSeq [3,
            // 7] is written as 2, 3, 7.
            bytes.WriteShort((short)skillSeq.Count);
            for (int i = 0; i < skillSeq.Count; ++i)
            {
                bytes.WriteShort(skillSeq[i]);
            }
        }

        public short GetProtoID()
        {
            return 1046;
        }
    }
}
