/*
 * Serializes a packet header into a fixed-layout byte array. The basic header fields come first,
 * then the owner type byte and the eight-byte owner ID, then the parameter block, always in that
 * order.
 */
using System;
using System.Text;

namespace LanvoTra
{
    public class BinaryPacketHeaderPart
    {
        public BinaryPacketHeaderPart()
        {
            
        }

        public byte OwnerType;
        public long OwnerID = 0;
        public CPacketBasicInfo hbasic = new CPacketBasicInfo();
        public VariableStringPacket_Parameter Param = new VariableStringPacket_Parameter();

        public byte[] ToByte()
        {
            byte[] outByteArray = new byte[GetLength()];

            // BitConverter produces bytes in the machine's native byte order, so the multi-byte
            // fields follow that order.
            byte[] PackageLengthByteArray = BitConverter.GetBytes(hbasic.PacketLength);
            byte[] PacketCommanderByteArray = BitConverter.GetBytes(hbasic.PacketCommanderID);
            byte[] OwnerIDByteArray = BitConverter.GetBytes(OwnerID);

            // Write offsets: header byte at 0, length at 1–2, commander at 3–6, owner type at 7,
            // owner ID at 8–15, so the parameter block starts at offset 16.
            int copyIndex = 0;
            outByteArray[copyIndex] = hbasic.PacketHeader;
            copyIndex++;
            Array.Copy(PackageLengthByteArray, 0, outByteArray, copyIndex, 2);
            copyIndex += 2;
            Array.Copy(PacketCommanderByteArray, 0, outByteArray, copyIndex, 4);
            copyIndex += 4;
            outByteArray[copyIndex] = OwnerType;
            copyIndex++;
            Array.Copy(OwnerIDByteArray, 0, outByteArray, copyIndex, 8);
            copyIndex += 8;

            Array.Copy(Param.ToByte(), 0, outByteArray, copyIndex, VariableStringPacket_Parameter.GetLength());

            return outByteArray;
        }

        public static int GetLength()
        {
            // Static, so callers can size a buffer before building a header; this sum must cover
            // every byte ToByte writes.
            return CPacketBasicInfo.GetSize() + /*for OwnerType*/1 + /*for OwnerID*/8 + VariableStringPacket_Parameter.GetLength();
        }
    }
}
