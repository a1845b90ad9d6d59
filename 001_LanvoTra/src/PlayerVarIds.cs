// Var ids of player data. Names that read the same value share its id: player level 10001,
// player exp 10024; the others each have their own id.

/// <summary>
/// Player var ids passed straight to GetPlayerData.
/// </summary>
public static class ePlayer
{
    public const long Guild = 10200;
}

public enum ePlayerState
{
    OFFICE_POINT = 10210,
    CHANCE_TIME = 10211,
    USER_STEP = 10212,
    PRIVATEDUNGEON_CHANCE = 10213
}

public enum ePlayerData
{
    PLAYER_POSID_TID = 10220,
    PLAYER_TROOP_POSID_TID = 10221
}

public enum PLAYER_DATA
{
    CONTRIBUTOR_WORLD_BATTLE_EVENT_APPLY_DATE_TIME = 10230,
    CONTRIBUTOR_WORLD_BATTLE_ATTACK_GUILD_TIMER = 10231,
    CONTRIBUTOR_WORLD_GROWTH_EVENT_REMAIN_DATE_TIME = 10232
}

public enum PLAYER_INT
{
    LEVEL = 10001
}

public enum PlayerAttributes
{
    LEVEL = 10001,
    ADVLANDPOINT = 10002,
    PKLANDPOINT = 10003,
    GROWTHLANDPOINT = 10004,
    ADVLAND_ENDTIME = 10005,
    PKLAND_ENDTIME = 10006,
    GROWTHLAND_ENDTIME = 10007
}

public enum enPlayerInfoEx
{
    Gender = 10260
}

public enum USER_INHERIT_INFO
{
    EXP = 10024
}

public enum AID_KEY
{
    SUM_FORCE_POINT = 10270
}

public enum CSPlayerOption
{
    ITEM_SLOT_COUNT = 10280
}

public enum ePlayerInfoData
{
    TROOP_LEADER = 10310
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
