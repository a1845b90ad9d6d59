// Var ids of the data the game server sends. Ids read through the player data sit in the ranges
// PlayerInfoManager routes by (items 1-22, commanders 101-184, nation 301-306, quests 801-813,
// player 10001-10158, global 12201-12230, battle 14001-14019) and miss every id the code reads by
// number, except where a name reads the value the code reads by that number (item UID 2, TID 3,
// slot 16; commander TID 132, troop type 125, reinforce 114 with its points 141); category ids (22xxx) are distinct,
// as the code dispatches on several holders at once. Names that read the same value share its id.

public enum ENUM_COMMANDERINFO
{
    VAR_LEVEL = 105,
    VAR_EXP = 117,
    VAR_EXP_REQ = 118
}

public enum CMDDataType
{
    CMD_CUR_TMOS = 125
}

/// <summary>
/// Var ids of the nation (player) data categories.
/// </summary>
public enum NationVar
{
    BITEMLOG_AID = 22001,
    BUFF_AID = 22002,
    CHANCE_AID = 22003,
    COMMANDER_AID = 22004,
    COMMANDER_HISTORY_TYPE = 22005,
    EQUIP_CMDAID = 22006,
    EQUIP_FORMAID = 22007,
    EQUIP_ITEMAID = 22008,
    EQUIP_SLOT = 22009,
    FORMTAION_AID = 22010,
    IMPERIAL_COMMANDER_TYPE = 22011,
    ITEM_AID = 22012,
    LUCKYTEMPLE_AID = 22013,
    NICESHOP_AID = 22014,
    PLAYERBUF_AID = 22015,
    QUESTING_AID = 22016,
    SMISSION_AID = 22017,
    SPIRIT_AID = 22018,
    STAREFFECT_OBJ_PAR1 = 22019,
    TACTSLOT_AID = 22020,
    TROOPSPOS_AID = 22021,
    USERBUILDING_AID = 22022,
    USERCOMMAND_AID = 22023,
    pvp_reputation_AID = 22024
}

public enum GuildVar
{
    MENBER_AID = 22101,
    VAR_BUILDING_TID = 22102,
    USER_TID = 22103,
    GUILD_Gwar_ApplyState = 22104,
    GUILD_Duty = 22105,
    GUILD_Gwar_Role = 22106
}

public enum DungeonVar
{
    VAR_PLAY_CHANNEL__DUNGEONID_PAR1 = 22201,
    VAR_YOURTEAM__DUNGEONTEAMID_PAR1 = 22202,
    VAR_OBJECT__SPRITEID_PAR1 = 22203,
    VAR_YOURTEAM__PLAYERID_PAR1 = 22204,
    VAR_PLAY_CHANNEL__CATEGORIE_VAR = 22205
}

public enum CommanderVar
{
    ITEM_COMPONENT_AID = 22301
}

public enum TradeVar
{
    TRADEAID_PAR1 = 22311
}

public static class TradeCommanderVar
{
    public const long TRADE_AID = 22321;
}

public enum ItemComponentVar
{
    ITEM_TID = 2
}

public enum GM_BUFF_PAR
{
    PAR_GM_BUFFTYPE_PAR2 = 22341
}

public enum GuildBattleVar
{
    GUILDBATTLECASTLEGUILD_ID = 22351,
    GUILDBATTLECASTLEMEMBER_ID = 22352,
    GUILDBATTLECASTLESILVER_ID = 22353,
    GUILDBATTLECASTLESTAMP_ID = 22354,
    GUILDBATTLECASTLE_PARENT_ID = 22355
}

public enum PlayerInfoVar
{
    NATION_PAR1 = 22361,
    USERINFO_PAR4 = 22362,
    Commander_AID = 22363
}

/// <summary>
/// Category and var ids handled as plain 64-bit values.
/// </summary>
public static class VarConstInt64
{
    public const long BATTLEBUFF_VAR = 22401;
    public const long BATTLEINFO_CATEGORIE = 22402;
    public const long BATTLEINFO_VAR = 22403;
    public const long BATTLEUI_CATEGORIE = 22404;
    public const long BUFFERSHRINE_CATEGORIE = 22405;
    public const long GLOBALINFO_CATEGORIE = 22406;
    public const long GM_GBUFF_CATEGORIE_VAR = 22407;
    public const long GUILDBATTLECASTLEGUILD_VAR = 22408;
    public const long GUILDBATTLECASTLEMEMBER_VAR = 22409;
    public const long GUILDBATTLECASTLESILVER_VAR = 22410;
    public const long GUILDBATTLECASTLESTAMP_VAR = 22411;
    public const long GUILDBATTLECASTLE_PARENT_VAR = 22412;
    public const long TACTSLOT_ID = 22413;
    public const long TACTSYSTEM_TACTSLOT_CATEGORIE = 22414;
    public const long USER_OPT_N_AUTH_CODE_VAR = 22415;
    public const long USER_PUB_ID_VAR = 22416;
}

public enum LobbyInfoTypes
{
    CUR_BATTLE_CASTLE_ID = 12202
}

public enum TROOP_KEY
{
    TEAM = 22601
}

/// <summary>
/// Var ids of a dungeon troop object (AID and CO_TPOS_ID as Dungeon.cs and CSG31_2.cs read them).
/// </summary>
public enum TROOPOBJECT_KEY
{
    AID = 16304,
    CO_TPOS_ID = 16305,
    CO_TPOS_TYPE = 22613,
    DEAD_TIME = 22614,
    DEFENCE_STATE = 22615,
    GAIN_STAMP = 22616,
    GAIN_STAMP_TIME = 22617,
    GFSAT_WIN_COUNT = 22618,
    HP = 22619,
    HP_MAX = 22620,
    HURT_TIME = 22621,
    ID = 22622,
    POINT_ATTACK = 22623,
    POINT_DEFENCE = 22624
}

public enum eDunTroopObjectVar
{
    IsNPCTroops = 22641,
    NPCSupplyPosition = 22642,
    UserUID = 16304
}

public enum VAR_NAME_CODE
{
    DUN_AGGRO_ACCOUNT_TYPE = 22651,
    DUN_AGGRO_TABLE_NO = 22652,
    DUN_AGGRO_TPOSID = 22653,
    DUN_OBJ_STATE = 22654,
    CUR_HP = 22619
}

public enum UNITDEF
{
    UNIT_TYPE = 22661,
    C_VAR_HP = 22619
}

public enum MonsterDBData
{
    MON_KEY = 22671
}

public enum GuildInfoIntType
{
    GUILD_LEVEL = 22741,
    CONTRIBUTION = 22742
}

public enum ItemEnum
{
    ItemComponent_UID = 2,
    ItemComponent_TID = 3,
    ItemComponent_PackingSort = 4
}

public static class GameDefine
{
    public static class ItemAttributes
    {
        public const long ITEM_TID = (long)ItemEnum.ItemComponent_TID;
    }
}

public enum ePlayerQuest
{
    PLAYERQUEST_DIALOGTYPE = 801,
    PLAYERQUEST_RESULT_MSG_CONTROL = 803,
    PLAYERQUEST_START_MSG = 804
}

public static class QuestData
{
    public enum ENUM_VAR_TYPE
    {
        VAR_QUEST_SUCESSTYPE = 805
    }
}

public enum NationVAR
{
    QST209_REWARD_CHECK = 806,
    NAT_VAR_PLAY_TODAY = 301
}

public enum eCastleVAR
{
    CV_ADDITIONAL_BATTLE_COUNT = 22801,
    CV_LEAVE_CASTLE_TIME = 22802
}

public static class eTBLBuff
{
    public const long BUFF_ID = 22831;
}

/// <summary>
/// Var ids of commanders (101-184), of their equipped items (1-22) and of shop
/// entries.
/// </summary>
public enum COMMAND_ID
{
    COMMAND_ID_ITEM_UID = 2,
    COMMAND_ID_ITEM_TID = 3,
    COMMAND_ID_ITEM_SLOT = 16,
    COMMAND_ID_CMD_NUMBER_OF = 169,
    COMMAND_ID_CMD_PACKING = 170,
    COMMAND_ID_CMD_PRV_MASTER = 171,
    COMMAND_ID_CMD_PRV_MTRP_SKILL_INFO = 172,
    COMMAND_ID_CMD_TALENTS = 114,
    COMMAND_ID_CMD_TALENT_POINTS = 141,
    COMMAND_ID_CMD_TID = 132,
    COMMAND_ID_CMD_UID = 177,
    COMMAND_ID_CMD_USES = 178,
    COMMAND_ID_GACHA_ITEM_AMOUNT = 22871,
    COMMAND_ID_GACHA_ITEM_POSSIBLE_PERCENTAGE = 22872,
    COMMAND_ID_GACHA_ITEM_PRODUCT_ID = 22873,
    COMMAND_ID_GACHA_ITEM_TYPE = 22874,
    COMMAND_ID_NIKE_SHOP_BUY_POSSIBLE = 22875,
    COMMAND_ID_NIKE_SHOP_DISCOUNT_RATE = 22876,
    COMMAND_ID_NIKE_SHOP_ITEM_AMOUNT = 22877,
    COMMAND_ID_NIKE_SHOP_ITEM_COST = 22878,
    COMMAND_ID_NIKE_SHOP_ITEM_OPTION_TYPE1 = 22879,
    COMMAND_ID_NIKE_SHOP_ITEM_OPTION_TYPE2 = 22880,
    COMMAND_ID_NIKE_SHOP_ITEM_OPTION_TYPE3 = 22881,
    COMMAND_ID_NIKE_SHOP_ITEM_OPTION_TYPE4 = 22882,
    COMMAND_ID_NIKE_SHOP_ITEM_OPTION_VALUE1 = 22883,
    COMMAND_ID_NIKE_SHOP_ITEM_OPTION_VALUE2 = 22884,
    COMMAND_ID_NIKE_SHOP_ITEM_OPTION_VALUE3 = 22885,
    COMMAND_ID_NIKE_SHOP_ITEM_OPTION_VALUE4 = 22886,
    COMMAND_ID_NIKE_SHOP_ITEM_PAYMENT_TYPE = 22887,
    COMMAND_ID_NIKE_SHOP_ITEM_PRODUCT_ID = 22888,
    COMMAND_ID_NIKE_SHOP_ITEM_TYPE = 22889,
    COMMAND_ID_SPIRIT_SHOP_ITEM_COST = 22890,
    COMMAND_ID_SPIRIT_SHOP_ITEM_ID = 22891,
    COMMAND_ID_SPIRIT_SHOP_ITEM_SOLD_OUT = 22892
}
