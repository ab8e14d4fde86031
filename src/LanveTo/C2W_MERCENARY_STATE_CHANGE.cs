/*
 * Writes a short mercenary id and then a one-byte state, in that order, under protocol id 1043.
 */
using UnityEngine;

namespace LanveTo
{
    public class C2W_MERCENARY_STATE_CHANGE : IMsgWriter
    {
        public short mercenaryId;
        public byte state;
        public void Write(ByteArray bytes)
        {
            bytes.WriteShort(mercenaryId);
            bytes.WriteByte(state);
        }

        public short GetProtoID()
        {
            return 1043;
        }
    }
}
