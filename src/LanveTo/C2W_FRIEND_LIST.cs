/*
 * Payload-free message: Write adds no bytes, leaving only protocol id 1057.
 */
using UnityEngine;

namespace LanveTo
{
    public class C2W_FRIEND_LIST : IMsgWriter
    {
        public void Write(ByteArray bytes)
        {
        }

        public short GetProtoID()
        {
            return 1057;
        }
    }
}
