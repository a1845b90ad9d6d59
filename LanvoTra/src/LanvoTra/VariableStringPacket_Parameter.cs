/*
 * Holds a command ID and five parameters as six longs and serialises them for VarParser's
 * command-with-string and binary packets. ToByte lays them out in field order at 8 bytes each, in
 * machine byte order, for 48 bytes in all.
 */
using System;

namespace LanvoTra
{
    /// <summary>
    /// Command ID and five parameters that head command-with-string and binary packets.
    /// </summary>
    public class VariableStringPacket_Parameter
    {
        public long commandID;
        public long par1;
        public long par2;
        public long par3;
        public long par4;
        public long par5;

        public byte[] ToByte()
        {
            byte[] outByteArray = new byte[GetLength()];
            long[] values = { commandID, par1, par2, par3, par4, par5 };
            for (int i = 0; i < values.Length; ++i)
            {
                // Value i lands at offset i * 8, and VarParser.ReadParameter reads the same
                // offsets.
                Array.Copy(BitConverter.GetBytes(values[i]), 0, outByteArray, i * 8, 8);
            }
            return outByteArray;
        }

        public static int GetLength()
        {
            return 6 * 8;
        }
    }
}
