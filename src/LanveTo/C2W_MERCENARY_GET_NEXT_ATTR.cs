/*
 * Sends a single career byte as the whole payload, tagged with protocol id 1047.
 */
using UnityEngine;

namespace LanveTo
{
    public class C2W_MERCENARY_GET_NEXT_ATTR : IMsgWriter
    {
        public byte career;
        public void Write(ByteArray bytes)
        {
            bytes.WriteByte(career);
        }

        public short GetProtoID()
        {
            return 1047;
        }
    }
}
