/*
 * Compile-time values the client shares: numeric limits, ids and timings, sprite and prefab names,
 * colour strings for labels, four Color values and the MOS kind codes. Nothing here runs or holds
 * state. Each const field is copied into its callers when they compile, so a changed value reaches
 * only code compiled after the change. The Color fields are static readonly and are built once, no
 * later than their first use. Several entries share a value (the two 0 defaults, the repeated
 * colours), so comparing by value cannot tell them apart.
 */
using UnityEngine;

/// <summary>
/// Fixed values of the client: limits, ids, sprite names and colours.
/// COLOR_HEX_* are bare hex colours (callers add the "[...]" or "#"), LBL_COLOR_HEX_* are
/// complete NGUI colour tags, LBL_COLOR_HEX_QUIT closes one.
/// </summary>
public static class CSReadOnly
{
    #region Values
    public const long Con_H_DefaultStartID = 200000;
    public const long Con_N_DefaultStartID = 100000;
    /// <summary>
    /// DEF_BASE_VALUE and DEF_INIT_VALUE are both 0: two separate names for one value.
    /// </summary>
    public const long DEF_BASE_VALUE = 0;
    public const long DEF_CHAMP_TID_TUTORIAL_SUMMON = 1001;
    public const long DEF_CHANCE_OPEN_LEVEL = 10;
    public const long DEF_CMD_AWAKENING_SLOT_COUNT_MAX = 1;
    public const long DEF_CMD_EVOLUTION_GRADE_MAX = 10;
    public const long DEF_CMD_HIGH_GRADE = 5;
    public const long DEF_CMD_REINFORCE_FORM_TID = 1;
    public const long DEF_CMD_REINFORCE_GRADE_MAX = 10;
    public const long DEF_CMD_REINFORCE_SLOT_COUNT_MAX = 5;
    public const long DEF_CMD_SELL_SLOT_COUNT_MAX = 10;
    /// <summary>
    /// The cap of 200 is 40 steps of the 5-slot DEF_CMD_SLOT_EXPAND_UNIT, so a count that starts on
    /// a multiple of 5 lands on 200 exactly; the item slots use the same 200, 5 and 50.
    /// </summary>
    public const long DEF_CMD_SLOT_COUNT_MAX = 200;
    public const long DEF_CMD_SLOT_EXPAND_PRICE = 50;
    public const long DEF_CMD_SLOT_EXPAND_UNIT = 5;
    public const long DEF_CMD_SQUAD_SLOT_2_OPEN_LEVEL = 1; // CSPlayer.GetMaxSquadCount logs a level below it as a critical error: every level has it
    public const long DEF_CMD_SQUAD_SLOT_3_OPEN_LEVEL = 1; // chosen: a new character's squads hold three commanders
    /// <summary>
    /// From slot 4 on, each squad slot opens 10 levels after the one before it: 30, 40, 50.
    /// </summary>
    public const long DEF_CMD_SQUAD_SLOT_4_OPEN_LEVEL = 30;
    public const long DEF_CMD_SQUAD_SLOT_5_OPEN_LEVEL = 40;
    public const long DEF_CMD_SQUAD_SLOT_6_OPEN_LEVEL = 50;
    public const long DEF_CMD_SYNTHESIS_SLOT_COUNT_MAX = 2;
    public const long DEF_FIRST_PRIVATE_DUNGEON_TID = 1;
    public const long DEF_GUILDBATTLE_AURORA_FORCE = 100000;
    public const long DEF_INIT_VALUE = 0;
    public const long DEF_ITEM_HIGH_GRADE = 4;
    public const long DEF_ITEM_REINFORCE_GRADE_MAX = 10;
    public const long DEF_ITEM_SLOT_COUNT_MAX = 200;
    public const long DEF_ITEM_SLOT_EXPAND_PRICE = 50;
    public const long DEF_ITEM_SLOT_EXPAND_UNIT = 5;
    public const long DEF_ITEM_TID_SWEEP = 1;
    /// <summary>
    /// Both man-to-man reset times are 86400, and DEF_RANKING_RESET_TIME is seven times that,
    /// 604800.
    /// </summary>
    public const long DEF_MANTOMAN_END_RESET_TIME = 86400;
    public const long DEF_MANTOMAN_START_RESET_TIME = 86400;
    public const long DEF_MOS_TID_TUTORIAL_MOS041 = 41;
    public const long DEF_MOS_TID_TUTORIAL_MOS075 = 75;
    public const long DEF_QUEST_TID_TUTORIAL_MOSCHANGE = 1;
    public const long DEF_RANKING_RESET_TIME = 604800;
    // A building group id is its building ids rounded down to a thousand (Nation.GetBuilingUIDByGID);
    // the silver building is BuildingBasic row 1001, which g18_1 reads.
    public const long DEF_SILVER_BUILDING_GID = 1000;
    /// <summary>
    /// Rounding 1001 down to a thousand gives the group id 1000 above, so these two values must
    /// change together.
    /// </summary>
    public const long DEF_SILVER_BUILDING_TID = 1001;
    public const long DEF_SQUAD_FORMATION_COUNT_MAX = 9;
    public const long DEF_SQUAD_REINFORCE_COUNT_MAX = 3;
    /// <summary>
    /// 720 is 12 × 60 and 1200 is 20 × 60, so the two starts lie 480 apart.
    /// </summary>
    public const long DEF_TIME_FREEWAR_AFTERNOON_START_MIN = 720;
    public const long DEF_TIME_FREEWAR_NIGHT_START_MIN = 1200;
    #endregion

    #region Names
    /// <summary>
    /// Only the two buff line names carry a folder path; the other names are bare.
    /// </summary>
    public const string DEF_NAME_BUFF_LINE_DOWN = "Img/Buff_Line_Down";
    public const string DEF_NAME_BUFF_LINE_UP = "Img/Buff_Line_Up";
    public const string DEF_NAME_COMBAT_1 = "Combat_1";
    public const string DEF_NAME_COMBAT_2 = "Combat_2";
    public const string DEF_NAME_COMBAT_3 = "Combat_3";
    public const string DEF_NAME_COMBAT_4 = "Combat_4";
    /// <summary>
    /// DEF_NAME_S4_6 matches the s4_6_ prefix of the controls that CSS4_6 registers.
    /// </summary>
    public const string DEF_NAME_S4_1 = "s4_1";
    public const string DEF_NAME_S4_4 = "s4_4";
    public const string DEF_NAME_S4_6 = "s4_6";
    /// <summary>
    /// Each UI_ value is "UI_" followed by the same number its constant name ends in, so the
    /// constant shows its exact string.
    /// </summary>
    public const string DEF_NAME_UI_1011 = "UI_1011";
    public const string DEF_NAME_UI_1061 = "UI_1061";
    public const string DEF_NAME_UI_1072 = "UI_1072";
    public const string DEF_NAME_UI_1079 = "UI_1079";
    public const string DEF_NAME_UI_1086 = "UI_1086";
    public const string DEF_NAME_UI_1126 = "UI_1126";
    public const string DEF_NAME_UI_1201 = "UI_1201";
    public const string DEF_NAME_UI_1204 = "UI_1204";
    public const string DEF_NAME_UI_1272 = "UI_1272";
    public const string DEF_NAME_UI_1274 = "UI_1274";
    public const string DEF_NAME_UI_1279 = "UI_1279";
    public const string DEF_NAME_UI_1308 = "UI_1308";
    public const string DEF_NAME_UI_1309 = "UI_1309";
    public const string DEF_NAME_UI_1332 = "UI_1332";
    public const string DEF_NAME_UI_1354 = "UI_1354";
    public const string DEF_NAME_UI_1355 = "UI_1355";
    public const string DEF_NAME_UI_1369 = "UI_1369";
    public const string DEF_NAME_UI_1388 = "UI_1388";
    public const string DEF_NAME_UI_1391 = "UI_1391";
    public const string DEF_NAME_UI_1392 = "UI_1392";
    public const string DEF_NAME_UI_1393 = "UI_1393";
    public const string DEF_NAME_UI_1394 = "UI_1394";
    public const string DEF_NAME_UI_1395 = "UI_1395";
    public const string DEF_NAME_UI_1396 = "UI_1396";
    public const string DEF_NAME_UI_1403 = "UI_1403";
    public const string DEF_NAME_UI_1411 = "UI_1411";
    public const string DEF_NAME_UI_1437 = "UI_1437";
    public const string DEF_NAME_UI_1490 = "UI_1490";
    public const string DEF_NAME_UI_1511 = "UI_1511";
    public const string DEF_NAME_UI_1512 = "UI_1512";
    public const string DEF_NAME_UI_1513 = "UI_1513";
    public const string DEF_NAME_UI_1514 = "UI_1514";
    public const string DEF_NAME_UI_1515 = "UI_1515";
    public const string DEF_NAME_UI_1541 = "UI_1541";
    public const string DEF_NAME_UI_1553 = "UI_1553";
    public const string DEF_NAME_UI_1554 = "UI_1554";
    public const string DEF_NAME_UI_1561 = "UI_1561";
    public const string DEF_NAME_UI_1568 = "UI_1568";
    public const string DEF_NAME_UI_1569 = "UI_1569";
    public const string DEF_NAME_UI_1652 = "UI_1652";
    public const string DEF_NAME_UI_1789 = "UI_1789";
    #endregion

    #region Colours
    /// <summary>
    /// Adding brackets to a COLOR_HEX_ value gives the LBL_ tag of the same shade: "[" +
    /// COLOR_HEX_GOLD_BRIGHT + "]" equals LBL_COLOR_HEX_GOLD_BRIGHT.
    /// </summary>
    public const string COLOR_HEX_BLACK = "000000";
    /// <summary>
    /// Some names share a shade: DAILYEVENT_SPECIAL equals GOLD_BRIGHT, and DUN_ENEMY_NAME equals
    /// RED_BRIGHT.
    /// </summary>
    public const string COLOR_HEX_DAILYEVENT_NORMAL = "ffffff";
    public const string COLOR_HEX_DAILYEVENT_SPECIAL = "ffd24d";
    public const string COLOR_HEX_DUN_ENEMY_NAME = "ff5050";
    public const string COLOR_HEX_DUN_NPC_NAME = "ffe650";
    public const string COLOR_HEX_GOLD_BRIGHT = "ffd24d";
    public const string COLOR_HEX_GREEN_BRIGHT = "64ff64";
    public const string COLOR_HEX_RED_BRIGHT = "ff5050";
    public const string LBL_COLOR_HEX_ABILITY = "[64c8ff]";
    public const string LBL_COLOR_HEX_BASE_BLACK = "[000000]";
    public const string LBL_COLOR_HEX_BASE_BLUE = "[0064ff]";
    public const string LBL_COLOR_HEX_BASE_GREEN = "[00b400]";
    public const string LBL_COLOR_HEX_BASE_RED = "[ff0000]";
    public const string LBL_COLOR_HEX_BASE_YELLOW = "[ffff00]";
    public const string LBL_COLOR_HEX_BUFF = "[64ff64]";
    public const string LBL_COLOR_HEX_CHAT_BLUE = "[64b4ff]";
    public const string LBL_COLOR_HEX_CHAT_PURPLE = "[c882ff]";
    public const string LBL_COLOR_HEX_CHAT_WHITE = "[ffffff]";
    public const string LBL_COLOR_HEX_CMD_ENEMYTEAM = "[ff5050]";
    public const string LBL_COLOR_HEX_CMD_MYTEAM = "[64b4ff]";
    public const string LBL_COLOR_HEX_CMD_NORMAL = "[ffffff]";
    public const string LBL_COLOR_HEX_CMD_RARE = "[64b4ff]";
    public const string LBL_COLOR_HEX_CMD_UNIQUE = "[ffd24d]";
    public const string LBL_COLOR_HEX_DEBUFF = "[ff5050]";
    public const string LBL_COLOR_HEX_DEFAULT = "[ffffff]";
    public const string LBL_COLOR_HEX_GOLD_BRIGHT = "[ffd24d]";
    public const string LBL_COLOR_HEX_GREEN_BRIGHT = "[64ff64]";
    /// <summary>
    /// LBL_COLOR_HEX_BUFF + text + LBL_COLOR_HEX_QUIT colours only that text; a tag left open
    /// colours everything after it.
    /// </summary>
    public const string LBL_COLOR_HEX_QUIT = "[-]";

    // The bright colours as label colours, the same shades as the hex ones above.
    public static readonly Color COLOR_RGBA_GREEN_BRIGHT = new Color(100f / 255f, 1f, 100f / 255f, 1f);
    /// <summary>
    /// Hex 50 is 80, so ff5050 gives red 1 and green and blue 80/255 ≈ 0.314, the shade of
    /// COLOR_HEX_RED_BRIGHT; the green value above reads 64ff64 in the same way, with 64 being 100.
    /// </summary>
    public static readonly Color COLOR_RGBA_RED_BRIGHT = new Color(1f, 80f / 255f, 80f / 255f, 1f);
    /// <summary>
    /// 64b4ff is 100, 180, 255, the same shade as LBL_COLOR_HEX_CHAT_BLUE and
    /// LBL_COLOR_HEX_CMD_MYTEAM.
    /// </summary>
    public static readonly Color COLOR_RGBA_SKYBLUE_BRIGHT = new Color(100f / 255f, 180f / 255f, 1f, 1f);
    /// <summary>
    /// ffd24d is 255, 210, 77, the shade the hex constants call GOLD_BRIGHT, although this one is
    /// named yellow.
    /// </summary>
    public static readonly Color COLOR_RGBA_YELLOW_BRIGHT = new Color(1f, 210f / 255f, 77f / 255f, 1f);
    #endregion

    /// <summary>
    /// Kind of a MOS entry, as the MOS table stores it.
    /// </summary>
    public enum MOS_TYPE
    {
        /// <summary>
        /// The kinds start at 1, so 0 names no kind, yet 0 is the default value of a MOS_TYPE
        /// field.
        /// </summary>
        COMMANDER = 1,
        WEAPON = 2,
        SWITCH = 3,
        BLOCKER = 4
    }
}
