namespace LanvoTra
{
    // The header parts the parsers fill in. After CPacketBasicInfo every kind but the serial
    // packet carries the owner type (1 byte) and owner ID (8 bytes), as BinaryPacketHeaderPart
    // writes them.

    public class VarDataPacketHeaderPart
    {
        public byte OwnerType;
    }

    public class VarDataPacketHeaderPart2
    {
        public CPacketBasicInfo hbasic = new CPacketBasicInfo();
    }

    public class CommandPacketHeaderPart
    {
        public byte OwnerType;
        public long OwnerID;
    }

    public class VariableStringPacketHeaderPart
    {
        public byte OwnerType;
        public long OwnerID;
        public int varType;
    }

    public class CommandPacketWithVariableLenStringHeaderPart
    {
        public VariableStringPacket_Parameter Param = new VariableStringPacket_Parameter();
    }

    /// <summary>A serial packet is the basic info followed by its data.</summary>
    public class SerialPacketHeaderPart
    {
        public static int GetLength()
        {
            return CPacketBasicInfo.GetSize();
        }
    }

    public class VarDataPair
    {
        public long Var;
        public long Value;
    }

    public class CommandDataPair
    {
        public PacketCommandID CommandID;
    }
}
