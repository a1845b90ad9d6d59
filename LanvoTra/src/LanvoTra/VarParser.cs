/*
 * Builds packets into a buffer the caller supplies and reads them back out of received bytes.
 * Every Make method first sizes the packet with CheckLength, which throws before any byte is
 * written if the packet is too long. It then writes a common header through WriteBasicInfo,
 * usually wrapped by WriteOwnerHeader, writes the body, and returns the total through outlength.
 * The Parse methods read fixed offsets from the same layout, bounded by the length the caller
 * passes, and copy any variable-length body into outbuf with CopyBody. Kinds 4 and 5 share one
 * header, which MakeParameterPacket writes and ReadParameter reads.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace LanvoTra
{
    /// <summary>
    /// Makes and reads the packets CSConnector2 sends and receives. Each packet starts with
    /// CPacketBasicInfo (kind, total length, command ID); the kind is the handler index
    /// CSConnector2.InitPacketHandler gives it. Numbers are in the machine's byte order, as the
    /// connector reads them with BitConverter.
    /// </summary>
    public static class VarParser
    {
        public const int PACKETSIZE_64 = 64;
        public const int PACKETSIZE_256 = 256;
        public const int PACKETSIZE_1024 = 1024;
        // The length field is 2 bytes wide, so no packet is longer than this.
        public const int MAX_PACKETSIZE = short.MaxValue;

        public static readonly ASCIIEncoding ASCII = new ASCIIEncoding();

        #region Packet kinds
        /// <summary>
        /// Each kind is written as the packet's first byte, and ReadBasicInfo returns it as
        /// PacketHeader.
        /// </summary>
        private const byte DATA_PACKET = 1;
        private const byte COMMAND_PACKET = 2;
        private const byte VARIABLE_STRING_PACKET = 3;
        private const byte COMMAND_VARIABLE_STRING_PACKET = 4;
        private const byte BINARY_PACKET = 5;
        private const byte SERIAL_PACKET = 7;
        #endregion

        // Basic info, owner type (1 byte), owner ID (8 bytes).
        private static readonly int OWNER_HEADER_SIZE = CPacketBasicInfo.GetSize() + 1 + 8;
        // Var as 2 bytes (a wider var is refused) and value as 8, the pair layout of the
        // connector's categorised packets.
        private const int VAR_PAIR_SIZE = 2 + 8;
        private const int COMMAND_SIZE = 4;
        private const int VAR_TYPE_SIZE = 4;

        #region Make
        /// <summary>
        /// Writes the owner header with commander1 as its command ID, then one 10-byte pair per
        /// entry; three pairs give OWNER_HEADER_SIZE + 30 bytes. CheckLength throws before anything
        /// is written. A Var outside the short range instead makes the checked cast throw an
        /// OverflowException partway through the loop, so buf then already holds the header and the
        /// earlier pairs.
        /// </summary>
        public static void MakeDataPacket(List<VarDataPair> dataList, out int outlength, byte[] buf, VarOwnerType OwnerType, long OwnerID, int commander1)
        {
            outlength = CheckLength(OWNER_HEADER_SIZE + dataList.Count * VAR_PAIR_SIZE, buf);
            int index = WriteOwnerHeader(buf, DATA_PACKET, outlength, commander1, OwnerType, OwnerID);
            foreach (VarDataPair pair in dataList)
            {
                Put(buf, ref index, BitConverter.GetBytes(checked((short)pair.Var)));
                Put(buf, ref index, BitConverter.GetBytes(pair.Value));
            }
        }

        /// <summary>
        /// Each command ID is written as a 4-byte int after the owner header, and the command ID
        /// slot of the basic info is set to 0.
        /// </summary>
        public static void MakeCommandPacket(List<CommandDataPair> commandList, out int outlength, byte[] buf, VarOwnerType OwnerType, long OwnerID)
        {
            outlength = CheckLength(OWNER_HEADER_SIZE + commandList.Count * COMMAND_SIZE, buf);
            int index = WriteOwnerHeader(buf, COMMAND_PACKET, outlength, 0, OwnerType, OwnerID);
            foreach (CommandDataPair pair in commandList)
            {
                Put(buf, ref index, BitConverter.GetBytes((int)pair.CommandID));
            }
        }

        /// <summary>
        /// The layout is the owner header, the 4-byte varType, then the first length bytes of str;
        /// Array.Copy throws if str holds fewer than length bytes.
        /// </summary>
        public static void MakeVariableLengthStringPacket(int varType, int length, byte[] str, out int outlength, byte[] buf, VarOwnerType OwnerType, long OwnerID)
        {
            outlength = CheckLength(OWNER_HEADER_SIZE + VAR_TYPE_SIZE + length, buf);
            int index = WriteOwnerHeader(buf, VARIABLE_STRING_PACKET, outlength, 0, OwnerType, OwnerID);
            Put(buf, ref index, BitConverter.GetBytes(varType));
            Array.Copy(str, 0, buf, index, length);
        }

        public static void MakeCommandPacketWithVariableLenString(VariableStringPacket_Parameter Param, int length, byte[] str, out int outlength, byte[] buf, VarOwnerType OwnerType, long OwnerID)
        {
            outlength = MakeParameterPacket(COMMAND_VARIABLE_STRING_PACKET, Param, length, str, buf, OwnerType, OwnerID);
        }

        public static void MakeBinaryPacket(VariableStringPacket_Parameter Param, int datalength, byte[] Data, out int outlength, byte[] buf, VarOwnerType OwnerType, long OwnerID)
        {
            outlength = MakeParameterPacket(BINARY_PACKET, Param, datalength, Data, buf, OwnerType, OwnerID);
        }

        /// <summary>The command ID goes into the basic info; the data follows it.</summary>
        public static void MakeSerialPacket(int PacketCommanderID, int datalength, byte[] Data, ref int outlength, byte[] buf)
        {
            // outlength is a ref parameter here, so the caller must assign it before the call; it
            // is overwritten with the header length plus datalength. The data is copied straight
            // after the 7 bytes that WriteBasicInfo returns as its index.
            outlength = CheckLength(SerialPacketHeaderPart.GetLength() + datalength, buf);
            int index = WriteBasicInfo(buf, SERIAL_PACKET, outlength, PacketCommanderID);
            Array.Copy(Data, 0, buf, index, datalength);
        }
        #endregion

        #region Parse
        /// <summary>
        /// The caller's length bounds the read, not the length field inside buf, and only whole
        /// 10-byte pairs are read. With length = OWNER_HEADER_SIZE + 25 the loop yields two pairs
        /// and ignores the last 5 bytes. A length below the owner header returns an empty list with
        /// a default headerpart.
        /// </summary>
        public static List<VarDataPair> ParseDataPacket(int length, byte[] buf, out VarDataPacketHeaderPart headerpart)
        {
            headerpart = new VarDataPacketHeaderPart();
            List<VarDataPair> dataList = new List<VarDataPair>();
            if (length < OWNER_HEADER_SIZE)
                return dataList;

            // Only the owner type byte is filled into this header part.
            headerpart.OwnerType = buf[CPacketBasicInfo.GetSize()];
            for (int index = OWNER_HEADER_SIZE; index + VAR_PAIR_SIZE <= length; index += VAR_PAIR_SIZE)
            {
                VarDataPair pair = new VarDataPair();
                pair.Var = BitConverter.ToInt16(buf, index);
                pair.Value = BitConverter.ToInt64(buf, index + 2);
                dataList.Add(pair);
            }
            return dataList;
        }

        /// <summary>
        /// Reads the owner type and ID, then every whole 4-byte command ID; leftover bytes are
        /// ignored, and an int with no named PacketCommandID member is kept as it is.
        /// </summary>
        public static List<CommandDataPair> ParseCommandPacket(int length, out CommandPacketHeaderPart headerpart, byte[] buf)
        {
            headerpart = new CommandPacketHeaderPart();
            List<CommandDataPair> commandList = new List<CommandDataPair>();
            if (length < OWNER_HEADER_SIZE)
                return commandList;

            headerpart.OwnerType = buf[CPacketBasicInfo.GetSize()];
            headerpart.OwnerID = BitConverter.ToInt64(buf, CPacketBasicInfo.GetSize() + 1);
            for (int index = OWNER_HEADER_SIZE; index + COMMAND_SIZE <= length; index += COMMAND_SIZE)
            {
                CommandDataPair pair = new CommandDataPair();
                pair.CommandID = (PacketCommandID)BitConverter.ToInt32(buf, index);
                commandList.Add(pair);
            }
            return commandList;
        }

        /// <summary>
        /// outbuf must hold length minus the header and varType bytes, or Array.Copy throws. A
        /// packet that is too short leaves outlength at 0 and outbuf untouched.
        /// </summary>
        public static void ParseVariableLengthStringPacket(out VariableStringPacketHeaderPart headerpart, out int outlength, byte[] outbuf, int length, byte[] buf)
        {
            headerpart = new VariableStringPacketHeaderPart();
            outlength = 0;
            if (length < OWNER_HEADER_SIZE + VAR_TYPE_SIZE)
                return;

            headerpart.OwnerType = buf[CPacketBasicInfo.GetSize()];
            headerpart.OwnerID = BitConverter.ToInt64(buf, CPacketBasicInfo.GetSize() + 1);
            headerpart.varType = BitConverter.ToInt32(buf, OWNER_HEADER_SIZE);
            outlength = CopyBody(buf, OWNER_HEADER_SIZE + VAR_TYPE_SIZE, length, outbuf);
        }

        /// <summary>
        /// Fills only Param, and the body starts at BinaryPacketHeaderPart.GetLength(), the header
        /// size that MakeParameterPacket writes.
        /// </summary>
        public static void ParseCommandPacketWithVariableLenString(out CommandPacketWithVariableLenStringHeaderPart headerpart, out int outlength, byte[] outbuf, int length, byte[] buf)
        {
            headerpart = new CommandPacketWithVariableLenStringHeaderPart();
            outlength = 0;
            if (length < BinaryPacketHeaderPart.GetLength())
                return;

            headerpart.Param = ReadParameter(buf, OWNER_HEADER_SIZE);
            outlength = CopyBody(buf, BinaryPacketHeaderPart.GetLength(), length, outbuf);
        }

        /// <summary>
        /// Reads the layout MakeParameterPacket writes, basic info included, then copies everything
        /// after the header into outbuf.
        /// </summary>
        public static void ParseBinaryPacket(out BinaryPacketHeaderPart headerpart, out int outlength, byte[] outbuf, int length, byte[] buf)
        {
            headerpart = new BinaryPacketHeaderPart();
            outlength = 0;
            if (length < BinaryPacketHeaderPart.GetLength())
                return;

            headerpart.hbasic = ReadBasicInfo(buf);
            headerpart.OwnerType = buf[CPacketBasicInfo.GetSize()];
            headerpart.OwnerID = BitConverter.ToInt64(buf, CPacketBasicInfo.GetSize() + 1);
            headerpart.Param = ReadParameter(buf, OWNER_HEADER_SIZE);
            outlength = CopyBody(buf, BinaryPacketHeaderPart.GetLength(), length, outbuf);
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Runs before any write, so an oversize packet throws with buf untouched. A 40000-byte
        /// packet exceeds MAX_PACKETSIZE (32767) and throws even when the buffer is larger. A
        /// 200-byte packet throws when the buffer holds only 128 bytes.
        /// </summary>
        private static int CheckLength(int packetLength, byte[] buf)
        {
            if (packetLength > MAX_PACKETSIZE || packetLength > buf.Length)
                throw new ArgumentException("Packet of " + packetLength + " bytes does not fit");
            return packetLength;
        }

        /// <summary>
        /// Copies the whole array at index and moves index past it, so successive calls append.
        /// </summary>
        private static void Put(byte[] buf, ref int index, byte[] bytes)
        {
            Array.Copy(bytes, 0, buf, index, bytes.Length);
            index += bytes.Length;
        }

        /// <summary>
        /// Writes 7 bytes: the kind (1), the length as a short (2) and the command ID (4). It
        /// returns 7 as the next write index. The short cast is why CheckLength caps lengths at
        /// MAX_PACKETSIZE.
        /// </summary>
        private static int WriteBasicInfo(byte[] buf, byte kind, int packetLength, int commanderID)
        {
            int index = 0;
            buf[index++] = kind;
            Put(buf, ref index, BitConverter.GetBytes((short)packetLength));
            Put(buf, ref index, BitConverter.GetBytes(commanderID));
            return index;
        }

        /// <summary>
        /// Appends the owner type as one byte and the 8-byte owner ID after the basic info. The
        /// parsers read these at CPacketBasicInfo.GetSize() and one byte after it.
        /// </summary>
        private static int WriteOwnerHeader(byte[] buf, byte kind, int packetLength, int commanderID, VarOwnerType OwnerType, long OwnerID)
        {
            int index = WriteBasicInfo(buf, kind, packetLength, commanderID);
            buf[index++] = (byte)OwnerType;
            Put(buf, ref index, BitConverter.GetBytes(OwnerID));
            return index;
        }

        /// <summary>Kinds 4 and 5 share BinaryPacketHeaderPart's header: owner part, then Param.</summary>
        private static int MakeParameterPacket(byte kind, VariableStringPacket_Parameter Param, int length, byte[] data, byte[] buf, VarOwnerType OwnerType, long OwnerID)
        {
            // Unlike the other makers, this serialises a header object with ToByte and copies its
            // first headerLength bytes. PacketCommanderID is not set here.
            int headerLength = BinaryPacketHeaderPart.GetLength();
            int packetLength = CheckLength(headerLength + length, buf);

            BinaryPacketHeaderPart header = new BinaryPacketHeaderPart();
            header.hbasic.PacketHeader = kind;
            header.hbasic.PacketLength = packetLength;
            header.OwnerType = (byte)OwnerType;
            header.OwnerID = OwnerID;
            header.Param = Param;
            Array.Copy(header.ToByte(), 0, buf, 0, headerLength);
            Array.Copy(data, 0, buf, headerLength, length);
            return packetLength;
        }

        /// <summary>
        /// Offsets 1 and 3 follow WriteBasicInfo's layout of a 1-byte kind and then a 2-byte
        /// length.
        /// </summary>
        private static CPacketBasicInfo ReadBasicInfo(byte[] buf)
        {
            CPacketBasicInfo info = new CPacketBasicInfo();
            info.PacketHeader = buf[0];
            info.PacketLength = BitConverter.ToInt16(buf, 1);
            info.PacketCommanderID = BitConverter.ToInt32(buf, 3);
            return info;
        }

        /// <summary>
        /// Reads six longs 8 bytes apart, in the order VariableStringPacket_Parameter.ToByte writes
        /// them.
        /// </summary>
        private static VariableStringPacket_Parameter ReadParameter(byte[] buf, int index)
        {
            VariableStringPacket_Parameter param = new VariableStringPacket_Parameter();
            param.commandID = BitConverter.ToInt64(buf, index);
            param.par1 = BitConverter.ToInt64(buf, index + 8);
            param.par2 = BitConverter.ToInt64(buf, index + 16);
            param.par3 = BitConverter.ToInt64(buf, index + 24);
            param.par4 = BitConverter.ToInt64(buf, index + 32);
            param.par5 = BitConverter.ToInt64(buf, index + 40);
            return param;
        }

        /// <summary>
        /// Callers check first that length is at least start, so bodyLength is never negative. With
        /// length 100 and start 60, 40 bytes are copied to outbuf starting at its index 0.
        /// </summary>
        private static int CopyBody(byte[] buf, int start, int length, byte[] outbuf)
        {
            int bodyLength = length - start;
            Array.Copy(buf, start, outbuf, 0, bodyLength);
            return bodyLength;
        }
        #endregion
    }
}
