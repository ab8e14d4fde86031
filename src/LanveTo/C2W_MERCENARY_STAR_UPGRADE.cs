/*
 * The payload is just the mercenary id, written as one short, and GetProtoID reports 1042.
 */
using UnityEngine;

namespace LanveTo
{
    public class C2W_MERCENARY_STAR_UPGRADE : IMsgWriter
    {
        public short mercenaryId;
        public void Write(ByteArray bytes)
        {
            bytes.WriteShort(mercenaryId);
        }

        public short GetProtoID()
        {
            return 1042;
        }
    }
}
