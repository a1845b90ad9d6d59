namespace LanvoTra
{
    /// <summary>
    /// The part every packet starts with: packet kind (1 byte), total packet length (2 bytes on
    /// the wire) and command ID (4 bytes).
    /// </summary>
    public class CPacketBasicInfo
    {
        public byte PacketHeader;
        public int PacketLength;
        public int PacketCommanderID;

        public static int GetSize()
        {
            return 1 + 2 + 4;
        }
    }
}
