/*
 * Payload-free message: Write adds no bytes, and GetProtoID reports the fixed id 1088.
 */
using UnityEngine;

namespace LanveTo
{
    public class C2W_GROWTH_TASK : IMsgWriter
    {
        public void Write(ByteArray bytes)
        {
        }

        public short GetProtoID()
        {
            return 1088;
        }
    }
}
