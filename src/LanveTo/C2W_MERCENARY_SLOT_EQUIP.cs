/*
 * Packs career and op as one byte each, then equipUid as an int, in that fixed order, under
 * protocol id 1041.
 */
using UnityEngine;

namespace LanveTo
{
    public class C2W_MERCENARY_SLOT_EQUIP : IMsgWriter
    {
        public byte career;
        public byte op;
        public int equipUid;
        public void Write(ByteArray bytes)
        {
            bytes.WriteByte(career);
            bytes.WriteByte(op);
            bytes.WriteInt(equipUid);
        }

        public short GetProtoID()
        {
            return 1041;
        }
    }
}
