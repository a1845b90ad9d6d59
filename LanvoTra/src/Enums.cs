/// <summary>
/// Numeric ids for guild and player data variables, plus codes for guild duty and guild war state,
/// grouped as nested enums that hold no state.
/// </summary>
public static class Enums
{
    public enum DataVarNameGlobal
    {
        GUILD_WAR_STATUS = 12203
    }

    public enum DataVarNameGuild
    {
        GUILD_MEMBER_COUNT = 22721
    }

    public enum DataVarNameGuildMember
    {
        /// <summary>
        /// Member var ids run from 22701 to 22708 with no gap, while the guild's own member count
        /// sits apart at 22721.
        /// </summary>
        GUILD_MEMBER_AID = 22701,
        GUILD_MEMBER_DUTY = 22702,
        GUILD_MEMBER_GUILD_WAR_LOSE = 22703,
        GUILD_MEMBER_GUILD_WAR_POINT = 22704,
        GUILD_MEMBER_GUILD_WAR_POWER_LEVEL = 22705,
        GUILD_MEMBER_GUILD_WAR_STATUS = 22706,
        GUILD_MEMBER_GUILD_WAR_WON = 22707,
        GUILD_MEMBER_IN_GUILD_CONTRIBUTE = 22708
    }

    public enum DataVarNameInfoPlayer
    {
        USER_INFO_IS_GUILD_WAR_PARTICIPATION = 10053
    }

    /// <summary>
    /// Guild duty codes; lower is more senior, WAIT is an applicant.
    /// </summary>
    public enum GuildDutyCode
    {
        GUILD_DUTY_WAIT = 4,
        GUILD_DUTY_DISMISSAL = 5
    }

    public enum GuildWarStatus
    {
        GuildWarStatus_Ready = 1,
        GuildWarStatus_ReadyTime = 2
    }
}
