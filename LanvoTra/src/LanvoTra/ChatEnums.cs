namespace LanvoTra
{
    public enum AccountUserGrade
    {
        Com_None = 0
    }

    /// <summary>
    /// Chat channel ids as the server numbers them; the guild tab is 1000000.
    /// </summary>
    public enum ChannelNumber
    {
        Normal = 1,
        Whisper = 999,
        System = 3,
        GM = 4,
        World = 5,
        Nation = 6,
        Area = 7,
        Dungeon = 8,
        Account = 9,
        Guild = 1000000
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
