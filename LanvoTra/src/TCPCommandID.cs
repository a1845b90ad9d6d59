/// <summary>
/// Command ids sent on the raw connection; their values share the PacketCommandID
/// space.
/// </summary>
public enum TCPCommandID
{
    PCCOMMAND_CG_CHANGESERVER = 900
}
