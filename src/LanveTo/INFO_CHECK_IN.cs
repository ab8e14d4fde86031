/*
 * Holds six check-in counters and flags, each stored as one byte and read and written in the same
 * fixed order, under protocol id 10033.
 */
using UnityEngine;

namespace LanveTo
{
    public class INFO_CHECK_IN : IMsgReader, IMsgWriter
    {
        public byte dayCheckIn;
        public byte month;
        public byte maxDaysMon;
        public byte monthCheckIn;
        public byte hadCheckInDay;
        public byte hadCheckInMonth;
        /// <summary>
        /// Each field takes one ReadByte in declaration order, so every value must fit in 0–255.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            dayCheckIn = bytes.ReadByte();
            month = bytes.ReadByte();
            maxDaysMon = bytes.ReadByte();
            monthCheckIn = bytes.ReadByte();
            hadCheckInDay = bytes.ReadByte();
            hadCheckInMonth = bytes.ReadByte();
        }

        /// <summary>
        /// The write order must match Read exactly; swapping two lines here would shift every later
        /// value when it is read back.
        /// </summary>
        public void Write(ByteArray bytes)
        {
            bytes.WriteByte(dayCheckIn);
            bytes.WriteByte(month);
            bytes.WriteByte(maxDaysMon);
            bytes.WriteByte(monthCheckIn);
            bytes.WriteByte(hadCheckInDay);
            bytes.WriteByte(hadCheckInMonth);
        }

        public short GetProtoID()
        {
            return 10033;
        }
    }
}
