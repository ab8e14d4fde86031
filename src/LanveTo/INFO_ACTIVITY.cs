/*
 * Holds an activity record of two bytes followed by two 64-bit times, under protocol id 10032.
 * Read and Write mirror each other field for field, so a record that is written and read back
 * keeps its values.
 */
using UnityEngine;

namespace LanveTo
{
    public class INFO_ACTIVITY : IMsgReader,IMsgWriter
    {
        public byte activityId;
        public byte activityType;
        public long beginTime;
        public long endTime;

        /// <summary>
        /// Fields are consumed strictly in stream order, so changing this order without changing
        /// Write to match would misalign every later field.
        /// </summary>
        public void Read(ByteArray bytes)
        {

            activityId = bytes.ReadByte();
            activityType = bytes.ReadByte();
            beginTime = bytes.ReadInt64();
            endTime = bytes.ReadInt64();

        }

        public void Write(ByteArray bytes)
        {

            bytes.WriteByte(activityId);
            bytes.WriteByte(activityType);
            bytes.WriteInt64(beginTime);
            bytes.WriteInt64(endTime);

        }

        public short GetProtoID()
        {
            return 10032;
        }
    }
}
