// Var ids of player data. Names that read the same value share its id: player level 10030,
// player exp 10024; the others each have their own id.

/// <summary>
/// Player var ids passed straight to GetPlayerData.
/// </summary>
public static class ePlayer
{
    public const long Guild = 11200;
}

public enum ePlayerState
{
    OFFICE_POINT = 11210,
    CHANCE_TIME = 11211,
    USER_STEP = 11212,
    PRIVATEDUNGEON_CHANCE = 11213
}

public enum ePlayerData
{
    PLAYER_POSID_TID = 11220,
    PLAYER_TROOP_POSID_TID = 11221
}

public enum PLAYER_DATA
{
    CONTRIBUTOR_WORLD_BATTLE_EVENT_APPLY_DATE_TIME = 11230,
    CONTRIBUTOR_WORLD_BATTLE_ATTACK_GUILD_TIMER = 11231,
    CONTRIBUTOR_WORLD_GROWTH_EVENT_REMAIN_DATE_TIME = 11232
}

public enum PLAYER_INT
{
    LEVEL = 10030
}

public enum PlayerAttributes
{
    LEVEL = 10030,
    ADVLANDPOINT = 11240,
    PKLANDPOINT = 11241,
    GROWTHLANDPOINT = 11242,
    ADVLAND_ENDTIME = 11243,
    PKLAND_ENDTIME = 11244,
    GROWTHLAND_ENDTIME = 11245
}

public enum enPlayerInfoEx
{
    Gender = 11260
}

public enum USER_INHERIT_INFO
{
    EXP = 10024
}

public enum AID_KEY
{
    SUM_FORCE_POINT = 11270
}

public enum CSPlayerOption
{
    ITEM_SLOT_COUNT = 11280
}

public enum ePlayerInfoData
{
    TROOP_LEADER = 11310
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
