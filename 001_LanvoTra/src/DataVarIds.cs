// Var ids of the data the game server sends (categories, and the vars inside them). Each holder
// has its own range, so ids never collide where the code dispatches on several holders at once.
// Names that read the same value share its id (commander level 105, exp 117, exp required 118).

public enum ENUM_COMMANDERINFO
{
    VAR_LEVEL = 105,
    VAR_EXP = 117,
    VAR_EXP_REQ = 118
}

public enum CMDDataType
{
    CMD_CUR_TMOS = 20861
}

/// <summary>
/// Var ids of the nation (player) data categories.
/// </summary>
public enum NationVar
{
    BITEMLOG_AID = 20001,
    BUFF_AID = 20002,
    CHANCE_AID = 20003,
    COMMANDER_AID = 20004,
    COMMANDER_HISTORY_TYPE = 20005,
    EQUIP_CMDAID = 20006,
    EQUIP_FORMAID = 20007,
    EQUIP_ITEMAID = 20008,
    EQUIP_SLOT = 20009,
    FORMTAION_AID = 20010,
    IMPERIAL_COMMANDER_TYPE = 20011,
    ITEM_AID = 20012,
    LUCKYTEMPLE_AID = 20013,
    NICESHOP_AID = 20014,
    PLAYERBUF_AID = 20015,
    QUESTING_AID = 20016,
    SMISSION_AID = 20017,
    SPIRIT_AID = 20018,
    STAREFFECT_OBJ_PAR1 = 20019,
    TACTSLOT_AID = 20020,
    TROOPSPOS_AID = 20021,
    USERBUILDING_AID = 20022,
    USERCOMMAND_AID = 20023,
    pvp_reputation_AID = 20024
}

public enum GuildVar
{
    MENBER_AID = 20101,
    VAR_BUILDING_TID = 20102,
    USER_TID = 20103,
    GUILD_Gwar_ApplyState = 20104,
    GUILD_Duty = 20105,
    GUILD_Gwar_Role = 20106
}

public enum DungeonVar
{
    VAR_PLAY_CHANNEL__DUNGEONID_PAR1 = 20201,
    VAR_YOURTEAM__DUNGEONTEAMID_PAR1 = 20202,
    VAR_OBJECT__SPRITEID_PAR1 = 20203,
    VAR_YOURTEAM__PLAYERID_PAR1 = 20204,
    VAR_PLAY_CHANNEL__CATEGORIE_VAR = 20205
}

public enum CommanderVar
{
    ITEM_COMPONENT_AID = 20301
}

public enum TradeVar
{
    TRADEAID_PAR1 = 20311
}

public static class TradeCommanderVar
{
    public const long TRADE_AID = 20321;
}

public enum ItemComponentVar
{
    ITEM_TID = 20331
}

public enum GM_BUFF_PAR
{
    PAR_GM_BUFFTYPE_PAR2 = 20341
}

public enum GuildBattleVar
{
    GUILDBATTLECASTLEGUILD_ID = 20351,
    GUILDBATTLECASTLEMEMBER_ID = 20352,
    GUILDBATTLECASTLESILVER_ID = 20353,
    GUILDBATTLECASTLESTAMP_ID = 20354,
    GUILDBATTLECASTLE_PARENT_ID = 20355
}

public enum PlayerInfoVar
{
    NATION_PAR1 = 20361,
    USERINFO_PAR4 = 20362,
    Commander_AID = 20363
}

/// <summary>
/// Category and var ids handled as plain 64-bit values.
/// </summary>
public static class VarConstInt64
{
    public const long BATTLEBUFF_VAR = 20401;
    public const long BATTLEINFO_CATEGORIE = 20402;
    public const long BATTLEINFO_VAR = 20403;
    public const long BATTLEUI_CATEGORIE = 20404;
    public const long BUFFERSHRINE_CATEGORIE = 20405;
    public const long GLOBALINFO_CATEGORIE = 20406;
    public const long GM_GBUFF_CATEGORIE_VAR = 20407;
    public const long GUILDBATTLECASTLEGUILD_VAR = 20408;
    public const long GUILDBATTLECASTLEMEMBER_VAR = 20409;
    public const long GUILDBATTLECASTLESILVER_VAR = 20410;
    public const long GUILDBATTLECASTLESTAMP_VAR = 20411;
    public const long GUILDBATTLECASTLE_PARENT_VAR = 20412;
    public const long TACTSLOT_ID = 20413;
    public const long TACTSYSTEM_TACTSLOT_CATEGORIE = 20414;
    public const long USER_OPT_N_AUTH_CODE_VAR = 20415;
    public const long USER_PUB_ID_VAR = 20416;
}

public enum LobbyInfoTypes
{
    CUR_BATTLE_CASTLE_ID = 20501
}

public enum TROOP_KEY
{
    TEAM = 20601
}

public enum TROOPOBJECT_KEY
{
    AID = 20611,
    CO_TPOS_ID = 20612,
    CO_TPOS_TYPE = 20613,
    DEAD_TIME = 20614,
    DEFENCE_STATE = 20615,
    GAIN_STAMP = 20616,
    GAIN_STAMP_TIME = 20617,
    GFSAT_WIN_COUNT = 20618,
    HP = 20619,
    HP_MAX = 20620,
    HURT_TIME = 20621,
    ID = 20622,
    POINT_ATTACK = 20623,
    POINT_DEFENCE = 20624
}

public enum eDunTroopObjectVar
{
    IsNPCTroops = 20641,
    NPCSupplyPosition = 20642,
    UserUID = 20643
}

public enum VAR_NAME_CODE
{
    DUN_AGGRO_ACCOUNT_TYPE = 20651,
    DUN_AGGRO_TABLE_NO = 20652,
    DUN_AGGRO_TPOSID = 20653,
    DUN_OBJ_STATE = 20654,
    CUR_HP = 20655
}

public enum UNITDEF
{
    UNIT_TYPE = 20661,
    C_VAR_HP = 20662
}

public enum MonsterDBData
{
    MON_KEY = 20671
}

public enum GuildInfoIntType
{
    GUILD_LEVEL = 20741,
    CONTRIBUTION = 20742
}

public enum ItemEnum
{
    ItemComponent_UID = 20751,
    ItemComponent_TID = 20752,
    ItemComponent_PackingSort = 20753
}

public static class GameDefine
{
    public static class ItemAttributes
    {
        public const long ITEM_UID = 20751;
    }
}

public enum ePlayerQuest
{
    PLAYERQUEST_DIALOGTYPE = 20771,
    PLAYERQUEST_RESULT_MSG_CONTROL = 20772,
    PLAYERQUEST_START_MSG = 20773
}

public static class QuestData
{
    public enum ENUM_VAR_TYPE
    {
        VAR_QUEST_SUCESSTYPE = 20781
    }
}

public enum NationVAR
{
    QST209_REWARD_CHECK = 20791,
    NAT_VAR_PLAY_TODAY = 20792
}

public enum eCastleVAR
{
    CV_ADDITIONAL_BATTLE_COUNT = 20801,
    CV_LEAVE_CASTLE_TIME = 20802
}

public static class eTBLBuff
{
    public const long BUFF_ID = 20831;
}

/// <summary>
/// Var ids of commanders, items and shop entries.
/// </summary>
public enum COMMAND_ID
{
    COMMAND_ID_CMD_NUMBER_OF = 20871,
    COMMAND_ID_CMD_PACKING = 20872,
    COMMAND_ID_CMD_PRV_MASTER = 20873,
    COMMAND_ID_CMD_PRV_MTRP_SKILL_INFO = 20874,
    COMMAND_ID_CMD_TALENTS = 20875,
    COMMAND_ID_CMD_TALENT_POINTS = 20876,
    COMMAND_ID_CMD_TID = 20877,
    COMMAND_ID_CMD_UID = 20878,
    COMMAND_ID_CMD_USES = 20879,
    COMMAND_ID_GACHA_ITEM_AMOUNT = 20880,
    COMMAND_ID_GACHA_ITEM_POSSIBLE_PERCENTAGE = 20881,
    COMMAND_ID_GACHA_ITEM_PRODUCT_ID = 20882,
    COMMAND_ID_GACHA_ITEM_TYPE = 20883,
    COMMAND_ID_ITEM_SLOT = 20884,
    COMMAND_ID_ITEM_TID = 20885,
    COMMAND_ID_ITEM_UID = 20886,
    COMMAND_ID_NIKE_SHOP_BUY_POSSIBLE = 20887,
    COMMAND_ID_NIKE_SHOP_DISCOUNT_RATE = 20888,
    COMMAND_ID_NIKE_SHOP_ITEM_AMOUNT = 20889,
    COMMAND_ID_NIKE_SHOP_ITEM_COST = 20890,
    COMMAND_ID_NIKE_SHOP_ITEM_OPTION_TYPE1 = 20891,
    COMMAND_ID_NIKE_SHOP_ITEM_OPTION_TYPE2 = 20892,
    COMMAND_ID_NIKE_SHOP_ITEM_OPTION_TYPE3 = 20893,
    COMMAND_ID_NIKE_SHOP_ITEM_OPTION_TYPE4 = 20894,
    COMMAND_ID_NIKE_SHOP_ITEM_OPTION_VALUE1 = 20895,
    COMMAND_ID_NIKE_SHOP_ITEM_OPTION_VALUE2 = 20896,
    COMMAND_ID_NIKE_SHOP_ITEM_OPTION_VALUE3 = 20897,
    COMMAND_ID_NIKE_SHOP_ITEM_OPTION_VALUE4 = 20898,
    COMMAND_ID_NIKE_SHOP_ITEM_PAYMENT_TYPE = 20899,
    COMMAND_ID_NIKE_SHOP_ITEM_PRODUCT_ID = 20900,
    COMMAND_ID_NIKE_SHOP_ITEM_TYPE = 20901,
    COMMAND_ID_SPIRIT_SHOP_ITEM_COST = 20902,
    COMMAND_ID_SPIRIT_SHOP_ITEM_ID = 20903,
    COMMAND_ID_SPIRIT_SHOP_ITEM_SOLD_OUT = 20904
}
