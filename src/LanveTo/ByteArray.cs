using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;

namespace LanveTo
{
    /// <summary>
    /// Growable byte buffer in the wire format. Integers are little-endian; a string is a ushort
    /// byte count followed by that many UTF-8 bytes (null is written as an empty string). Writes
    /// append at the end; reads start at Position and move it forward.
    /// </summary>
    public class ByteArray
    {
        private byte[] m_buffer;
        private int m_length;
        private int m_position;

        public ByteArray()
        {
            m_buffer = new byte[64];
        }

        /// <summary>
        /// Wraps the bytes for reading from the start. The array is not copied; later writes grow
        /// into a new buffer and never change it.
        /// </summary>
        public ByteArray(byte[] bytes)
        {
            m_buffer = bytes;
            m_length = bytes.Length;
        }

        /// <summary>
        /// Number of bytes held.
        /// </summary>
        public int Length
        {
            get { return m_length; }
        }

        /// <summary>
        /// Read cursor, from 0 to Length.
        /// </summary>
        public int Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        /// <summary>
        /// A copy of the bytes held.
        /// </summary>
        public byte[] ToArray()
        {
            byte[] bytes = new byte[m_length];
            Buffer.BlockCopy(m_buffer, 0, bytes, 0, m_length);
            return bytes;
        }

        public void WriteByte(byte value)
        {
            Grow(1);
            m_buffer[m_length] = value;
            m_length += 1;
        }

        public void WriteShort(short value)
        {
            Grow(2);
            BinaryPrimitives.WriteInt16LittleEndian(new Span<byte>(m_buffer, m_length, 2), value);
            m_length += 2;
        }

        public void WriteInt(int value)
        {
            Grow(4);
            BinaryPrimitives.WriteInt32LittleEndian(new Span<byte>(m_buffer, m_length, 4), value);
            m_length += 4;
        }

        public void WriteInt64(long value)
        {
            Grow(8);
            BinaryPrimitives.WriteInt64LittleEndian(new Span<byte>(m_buffer, m_length, 8), value);
            m_length += 8;
        }

        public void WriteString(string value)
        {
            byte[] bytes = value != null ? Encoding.UTF8.GetBytes(value) : new byte[0];
            Grow(2 + bytes.Length);
            BinaryPrimitives.WriteUInt16LittleEndian(new Span<byte>(m_buffer, m_length, 2), (ushort)bytes.Length);
            Buffer.BlockCopy(bytes, 0, m_buffer, m_length + 2, bytes.Length);
            m_length += 2 + bytes.Length;
        }

        public byte ReadByte()
        {
            Need(1);
            byte value = m_buffer[m_position];
            m_position += 1;
            return value;
        }

        public short ReadShort()
        {
            Need(2);
            short value = BinaryPrimitives.ReadInt16LittleEndian(new ReadOnlySpan<byte>(m_buffer, m_position, 2));
            m_position += 2;
            return value;
        }

        public int ReadInt()
        {
            Need(4);
            int value = BinaryPrimitives.ReadInt32LittleEndian(new ReadOnlySpan<byte>(m_buffer, m_position, 4));
            m_position += 4;
            return value;
        }

        public long ReadInt64()
        {
            Need(8);
            long value = BinaryPrimitives.ReadInt64LittleEndian(new ReadOnlySpan<byte>(m_buffer, m_position, 8));
            m_position += 8;
            return value;
        }

        public string ReadString()
        {
            Need(2);
            int count = BinaryPrimitives.ReadUInt16LittleEndian(new ReadOnlySpan<byte>(m_buffer, m_position, 2));
            Need(2 + count);
            string value = Encoding.UTF8.GetString(m_buffer, m_position + 2, count);
            m_position += 2 + count;
            return value;
        }

        private void Grow(int count)
        {
            if (m_length + count <= m_buffer.Length)
            {
                return;
            }
            byte[] bytes = new byte[Math.Max(m_buffer.Length * 2, m_length + count)];
            Buffer.BlockCopy(m_buffer, 0, bytes, 0, m_length);
            m_buffer = bytes;
        }

        /// <summary>
        /// A read past the end means the reader and the sender disagree on the layout.
        /// </summary>
        private void Need(int count)
        {
            if (m_position + count > m_length)
            {
                throw new EndOfStreamException("ByteArray: read of " + count + " bytes at " + m_position + " past the end (" + m_length + ")");
            }
        }
    }
}
