namespace DralaTec
{
    /// <summary>
    /// Protocol ids the code sends by this name, cast to a PacketCommandID (clear of that enum's ids).
    /// </summary>
    public static class CProtocol
    {
        // Asks the server to start a quest (the quest's id follows).
        public const int GS_QUEST_CLIENT_REQ = 416;
    }
}
