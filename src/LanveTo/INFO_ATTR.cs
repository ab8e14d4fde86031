/*
 * Stores one attribute pair, a byte id followed by an int value, with Read and Write using the
 * same order so the pair round-trips; protocol id is 10001.
 */
using UnityEngine;

namespace LanveTo
{
    public class INFO_ATTR : IMsgReader,IMsgWriter
    {
        public byte attrId;
        public int attrVal;
        public void Read(ByteArray bytes)
        {

            attrId = bytes.ReadByte();
            attrVal = bytes.ReadInt();

        }

        public void Write(ByteArray bytes)
        {

            bytes.WriteByte(attrId);
            bytes.WriteInt(attrVal);
        }

        public short GetProtoID()
        {
            return 10001;
        }
    }
}
