// Var ids of player data (10001-10158, the range the player data routes by). Names that read the
// same value share its id: level 10030, exp 10024, guild 10018, item slots 10005.

/// <summary>
/// Player var ids passed straight to GetPlayerData.
/// </summary>
public static class ePlayer
{
    public const long Guild = 10018;
}

public enum ePlayerState
{
    OFFICE_POINT = 10033,
    CHANCE_TIME = 10034,
    USER_STEP = 10035,
    PRIVATEDUNGEON_CHANCE = 10049
}

public enum ePlayerData
{
    PLAYER_POSID_TID = 10036,
    PLAYER_TROOP_POSID_TID = 10037
}

public enum PLAYER_DATA
{
    CONTRIBUTOR_WORLD_BATTLE_EVENT_APPLY_DATE_TIME = 10038,
    CONTRIBUTOR_WORLD_BATTLE_ATTACK_GUILD_TIMER = 10039,
    CONTRIBUTOR_WORLD_GROWTH_EVENT_REMAIN_DATE_TIME = 10040
}

public enum PLAYER_INT
{
    LEVEL = 10030
}

public enum PlayerAttributes
{
    LEVEL = 10030,
    ADVLANDPOINT = 10041,
    PKLANDPOINT = 10042,
    GROWTHLANDPOINT = 10043,
    ADVLAND_ENDTIME = 10044,
    PKLAND_ENDTIME = 10045,
    GROWTHLAND_ENDTIME = 10046
}

public enum enPlayerInfoEx
{
    Gender = 10047
}

public enum USER_INHERIT_INFO
{
    EXP = 10024
}

public enum AID_KEY
{
    SUM_FORCE_POINT = 10048
}

public enum CSPlayerOption
{
    ITEM_SLOT_COUNT = 10005
}

public enum ePlayerInfoData
{
    TROOP_LEADER = 10050
}

/// <summary>
/// First key of a player data read.
/// </summary>
public enum ePlayerVar
{
    NO_AGGRI = 0
}

/// <summary>The player var ids that CSG10_17 reads as CSUserInfo.ENUMLIST (an alias of CSUsersInfo).</summary>
public partial class CSUsersInfo
{
    public enum ENUMLIST
    {
        VALUE10024 = 10024
    }
}
