namespace LanvoTra
{
    public enum AccountUserGrade
    {
        Com_None = 0
    }

    /// <summary>
    /// Chat channel ids as the server numbers them.
    /// </summary>
    public enum ChannelNumber
    {
        Normal = 1,
        Guild = 2,
        Whisper = 3,
        System = 4,
        GM = 5,
        World = 6,
        Nation = 7,
        Area = 8,
        Dungeon = 9,
        Account = 10
    }

    /// <summary>
    /// Kind of link a chat line carries.
    /// </summary>
    public enum Chatting_ParType
    {
        NONE = 0,
        ITEM = 1,
        COMMANDER = 2,
        CMD = 3
    }
}
