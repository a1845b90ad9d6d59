using System;
using System.Text;

namespace DralaTec
{
    /// <summary>
    /// Reads what COutputBuffer writes, starting at an index into a received packet's data.
    /// The narrower reads take the same varint and keep its low bits.
    /// </summary>
    public class CInputBuffer
    {
        private byte[] m_buf;
        private int m_start;
        private int m_index;

        public CInputBuffer(byte[] buf) : this(buf, 0)
        {
        }

        public CInputBuffer(byte[] buf, int index)
        {
            m_buf = buf;
            m_start = index;
            m_index = index;
        }

        /// <summary>Bytes read so far, so callers can move on to the next record.</summary>
        public int Length()
        {
            return m_index - m_start;
        }

        public long ReadVarint64()
        {
            ulong result = 0;
            for (int shift = 0; shift < 64; shift += 7)
            {
                byte b = m_buf[m_index++];
                result |= (ulong)(b & 0x7F) << shift;
                if ((b & 0x80) == 0)
                    break;
            }
            return (long)result;
        }

        public int ReadVarint32()
        {
            return (int)ReadVarint64();
        }

        public short ReadVarint16()
        {
            return (short)ReadVarint64();
        }

        public string ReadAsciiString()
        {
            return Encoding.ASCII.GetString(ReadBytes());
        }

        public string ReadUnicodeString()
        {
            return Encoding.Unicode.GetString(ReadBytes());
        }

        private byte[] ReadBytes()
        {
            int length = (int)ReadVarint64();
            byte[] bytes = new byte[length];
            Array.Copy(m_buf, m_index, bytes, 0, length);
            m_index += length;
            return bytes;
        }
    }
}
