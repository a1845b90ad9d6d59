using System;
using System.Text;

namespace DralaTec
{
    /// <summary>
    /// Writes a serial packet's data into a caller's buffer: integers as varints (7 bits a byte,
    /// low bits first, high bit set while more follow; the encoding CSConnector2.ReadVarint64
    /// reads), strings as a varint byte count then the bytes, floats as 4 bytes.
    /// </summary>
    public class COutputBuffer
    {
        private byte[] m_buf;
        private int m_index = 0;

        public COutputBuffer(byte[] buf)
        {
            m_buf = buf;
        }

        /// <summary>Bytes written so far.</summary>
        public int Length()
        {
            return m_index;
        }

        public void WriteVariant64(long value)
        {
            ulong rest = (ulong)value;
            while (rest >= 0x80)
            {
                m_buf[m_index++] = (byte)(rest | 0x80);
                rest >>= 7;
            }
            m_buf[m_index++] = (byte)rest;
        }

        public void WriteASCIIString(string str)
        {
            WriteBytes(Encoding.ASCII.GetBytes(str));
        }

        public void WriteUnicodeString(string str)
        {
            WriteBytes(Encoding.Unicode.GetBytes(str));
        }

        public void WriteFloat(float value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            Array.Copy(bytes, 0, m_buf, m_index, bytes.Length);
            m_index += bytes.Length;
        }

        private void WriteBytes(byte[] bytes)
        {
            WriteVariant64(bytes.Length);
            Array.Copy(bytes, 0, m_buf, m_index, bytes.Length);
            m_index += bytes.Length;
        }
    }
}
