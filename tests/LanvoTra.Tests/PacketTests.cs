/*
 * Builds each packet kind with VarParser into a byte buffer and parses it back, checking that
 * every field survives the round trip and that header fields sit at fixed offsets. Every packet
 * begins with a basic info block: a kind byte at offset 0, the 16-bit total length at 1 and a
 * 32-bit command at 3. A kind-specific header and then the payload follow it. Param fills the
 * parameter block with negative, small and above-32-bit values that AssertParam compares field by
 * field. The data test also feeds parsed pairs into GlobalVar, whose PopMyVar hands out a value
 * only once.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DralaTec;
using LanvoTra;
using Xunit;

public class PacketTests
{
    static VariableStringPacket_Parameter Param(long commandID)
    {
        // par1 is -1 and par3 is 3L << 40 = 3,298,534,883,328, so the block must keep sign and
        // full 64-bit width.
        return new VariableStringPacket_Parameter { commandID = commandID, par1 = -1, par2 = 2, par3 = 3L << 40, par4 = 4, par5 = 5 };
    }

    static void AssertParam(VariableStringPacket_Parameter expected, VariableStringPacket_Parameter actual)
    {
        Assert.Equal(new[] { expected.commandID, expected.par1, expected.par2, expected.par3, expected.par4, expected.par5 },
                     new[] { actual.commandID, actual.par1, actual.par2, actual.par3, actual.par4, actual.par5 });
    }

    [Fact]
    public void DataPacketPairsReachTheStoreAndCommandArgumentsPopOnce()
    {
        var pairs = new List<VarDataPair>
        {
            new VarDataPair { Var = (long)GlobalVar.KeyType.first, Value = 77 },
            new VarDataPair { Var = (long)GlobalVar.KeyType.second, Value = -5L << 33 },
        };
        byte[] buf = new byte[VarParser.MAX_PACKETSIZE];
        VarParser.MakeDataPacket(pairs, out int outlength, buf, VarOwnerType.VAROWNER_USER, 9, 0);
        // Data packets carry 1 in their first byte, and the 16-bit length at offset 1 equals the
        // reported outlength.
        Assert.Equal(1, buf[0]);
        Assert.Equal(outlength, BitConverter.ToInt16(buf, 1));

        // CSConnector2.OnDataPacket hands each pair to OnData, which the connectors pass to the store.
        VarDataPacketHeaderPart header;
        foreach (VarDataPair v in VarParser.ParseDataPacket(outlength, buf, out header))
            GlobalVar.Instance.UpdateMyVarOne(v.Var, v.Value);
        Assert.Equal((byte)VarOwnerType.VAROWNER_USER, header.OwnerType);

        // Each key pops once with its value; a second pop of first returns false with ErrorValue,
        // and GM_MODE, never written, fails the same way.
        Assert.True(GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out long first));
        Assert.True(GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.second, out long second));
        Assert.Equal(77, first);
        Assert.Equal(-5L << 33, second);
        Assert.False(GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out long again));
        Assert.Equal(GlobalVar.ErrorValue, again);
        Assert.False(GlobalVar.Instance.GetMyVar(GlobalVar.MyVarName.GM_MODE, out long gm));
        Assert.Equal(GlobalVar.ErrorValue, gm);
    }

    [Fact]
    public void CommandPacketCarriesEveryCommandAndItsOwner()
    {
        var commands = new List<CommandDataPair>
        {
            new CommandDataPair { CommandID = (PacketCommandID)3 },
            new CommandDataPair { CommandID = (PacketCommandID)70000 },
        };
        byte[] buf = new byte[VarParser.MAX_PACKETSIZE];
        VarParser.MakeCommandPacket(commands, out int outlength, buf, VarOwnerType.VAROWNER_USER, 1234567890123);

        var parsed = VarParser.ParseCommandPacket(outlength, out CommandPacketHeaderPart header, buf);
        Assert.Equal(new[] { (PacketCommandID)3, (PacketCommandID)70000 }, parsed.ConvertAll(c => c.CommandID));
        Assert.Equal(VarOwnerType.VAROWNER_USER, (VarOwnerType)header.OwnerType);
        // 1,234,567,890,123 is past the 32-bit range, so OwnerID must be carried as 64 bits.
        Assert.Equal(1234567890123, header.OwnerID);
    }

    [Fact]
    public void VariableLengthStringComesBackWithItsVarType()
    {
        byte[] text = VarParser.ASCII.GetBytes("hello");
        byte[] buf = new byte[VarParser.MAX_PACKETSIZE];
        VarParser.MakeVariableLengthStringPacket(42, text.Length, text, out int outlength, buf, VarOwnerType.EOT_NONE, 10L);

        byte[] outbuf = new byte[VarParser.MAX_PACKETSIZE];
        // strLength is the number of payload bytes copied into outbuf; the var type 42 and owner
        // 10 come back in the header.
        VarParser.ParseVariableLengthStringPacket(out VariableStringPacketHeaderPart header, out int strLength, outbuf, outlength, buf);
        Assert.Equal(42, header.varType);
        Assert.Equal(10L, header.OwnerID);
        Assert.Equal("hello", Encoding.ASCII.GetString(outbuf, 0, strLength));
    }

    [Fact]
    public void CommandWithStringAndBinaryBlockKeepTheirParameters()
    {
        // UTF-16 encodes chat as 8 bytes, built here in a PACKETSIZE_256 buffer.
        byte[] text = Encoding.Unicode.GetBytes("chat");
        byte[] buf = new byte[VarParser.PACKETSIZE_256];
        VarParser.MakeCommandPacketWithVariableLenString(Param(8), text.Length, text, out int outlength, buf, VarOwnerType.VAROWNER_USER, 0);
        byte[] outbuf = new byte[VarParser.MAX_PACKETSIZE];
        VarParser.ParseCommandPacketWithVariableLenString(out CommandPacketWithVariableLenStringHeaderPart strHeader, out int strLength, outbuf, outlength, buf);
        AssertParam(Param(8), strHeader.Param);
        Assert.Equal("chat", Encoding.Unicode.GetString(outbuf, 0, strLength));

        // The block holds 0 and 255, the extremes of a byte, and must come back byte for byte.
        byte[] block = { 0, 255, 1, 254 };
        VarParser.MakeBinaryPacket(Param(9), block.Length, block, out outlength, buf, VarOwnerType.VAROWNER_USER, 31);
        VarParser.ParseBinaryPacket(out BinaryPacketHeaderPart binHeader, out int dataLength, outbuf, outlength, buf);
        // Binary packets carry 5 in their first byte and their own total length in the basic info.
        Assert.Equal(5, binHeader.hbasic.PacketHeader);
        Assert.Equal(outlength, binHeader.hbasic.PacketLength);
        Assert.Equal(31, binHeader.OwnerID);
        AssertParam(Param(9), binHeader.Param);
        Assert.Equal(block, outbuf[..dataLength]);
    }

    [Fact]
    public void SerialPacketPutsTheCommandInTheBasicInfoAndTheDataAfterIt()
    {
        byte[] data = new byte[VarParser.PACKETSIZE_64];
        var cbuf = new COutputBuffer(data);
        // The payload mixes varint, ASCII and UTF-16 fields, and must be read back in the same
        // order.
        cbuf.WriteVariant64(-2);
        cbuf.WriteASCIIString("id");
        cbuf.WriteUnicodeString("이름");
        cbuf.WriteVariant64(300);

        byte[] buf = new byte[VarParser.MAX_PACKETSIZE];
        int outlength = 0;
        VarParser.MakeSerialPacket(612, cbuf.Length(), data, ref outlength, buf);
        // Serial packets carry 7 at offset 0 and the command 612 at offset 3, and the data starts
        // right after SerialPacketHeaderPart, so outlength is that header length plus the payload
        // length.
        Assert.Equal(7, buf[0]);
        Assert.Equal(outlength, BitConverter.ToInt16(buf, 1));
        Assert.Equal(612, BitConverter.ToInt32(buf, 3));
        Assert.Equal(SerialPacketHeaderPart.GetLength() + cbuf.Length(), outlength);

        // Reading starts past the header, so the first read meets the -2 that was written first.
        var input = new CInputBuffer(buf, SerialPacketHeaderPart.GetLength());
        Assert.Equal(-2, input.ReadVarint64());
        Assert.Equal("id", input.ReadAsciiString());
        Assert.Equal("이름", input.ReadUnicodeString());
        // 300 was written with WriteVariant64 and reads back through ReadVarint32.
        Assert.Equal(300, input.ReadVarint32());
        Assert.Equal(cbuf.Length(), input.Length());
    }

    [Fact]
    public void BinaryHeaderToBytePutsEachFieldAtItsOffset()
    {
        // OwnerID uses a distinct value in each byte, so a field written at the wrong offset or
        // width shows in the checks below.
        var part = new BinaryPacketHeaderPart { OwnerType = 3, OwnerID = 0x0102030405060708 };
        part.hbasic.PacketHeader = 5;
        part.hbasic.PacketLength = 300;
        part.hbasic.PacketCommanderID = 0x0A0B0C0D;
        part.Param = Param(6);

        byte[] bytes = part.ToByte();
        Assert.Equal(BinaryPacketHeaderPart.GetLength(), bytes.Length);
        // Layout: kind at 0, length at 1, command at 3, OwnerType at 7, OwnerID at 8, and the
        // Param block from 16, starting with commandID.
        Assert.Equal(5, bytes[0]);
        Assert.Equal(300, BitConverter.ToInt16(bytes, 1));
        Assert.Equal(0x0A0B0C0D, BitConverter.ToInt32(bytes, 3));
        Assert.Equal(3, bytes[7]);
        Assert.Equal(0x0102030405060708, BitConverter.ToInt64(bytes, 8));
        Assert.Equal(6, BitConverter.ToInt64(bytes, 16));
    }

    [Fact]
    public void PacketThatDoesNotFitIsRefusedAndAShortOneParsesEmpty()
    {
        byte[] big = new byte[VarParser.PACKETSIZE_256];
        // A 256-byte block plus any header cannot fit a 256-byte buffer, so MakeBinaryPacket
        // throws ArgumentException.
        Assert.Throws<ArgumentException>(() =>
            VarParser.MakeBinaryPacket(Param(1), big.Length, big, out int _, new byte[VarParser.PACKETSIZE_256], VarOwnerType.EOT_NONE, 0));

        // Var 40000 is past 32767, the largest signed 16-bit value, and building the packet throws
        // OverflowException.
        var wideVar = new List<VarDataPair> { new VarDataPair { Var = 40000, Value = 1 } };
        Assert.Throws<OverflowException>(() =>
            VarParser.MakeDataPacket(wideVar, out int _, new byte[VarParser.PACKETSIZE_64], VarOwnerType.EOT_NONE, 0, 0));

        // A buffer holding only the basic info parses to an empty command list rather than
        // throwing.
        Assert.Empty(VarParser.ParseCommandPacket(CPacketBasicInfo.GetSize(), out CommandPacketHeaderPart _, new byte[CPacketBasicInfo.GetSize()]));
    }
}
