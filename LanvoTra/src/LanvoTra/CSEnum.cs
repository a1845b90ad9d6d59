/*
 * Holds the client's enum codes and table-name strings under CSEnum, most of them nested in one
 * static class per feature, so a name such as WINDOW_TYPE recurs with different numbers in
 * COMMANDER and INVENTORY. The types carry no logic or state. Their comments tie some numbers to
 * tables or var ids (RARITY_TYPE, CHANCE_KEY), so renumbering such a member changes what stored
 * data means. Numbering differs between enums: some start at 0 with NONE, some start at 1 with no
 * zero member, and a few give one number several names.
 */
namespace LanvoTra
{
    public static class CSEnum
    {
        public static class ACT
        {
            public enum RESULT_TYPE
            {
                /// <summary>
                /// Codes run densely from 0 to 13; only the jewel reinforce has separate codes for
                /// success and failure.
                /// </summary>
                CMD_REINFORCE = 0,
                CMD_EVOLUTION = 1,
                CMD_SYNTHESIS = 2,
                CMD_AWAKENING = 3,
                ITEM_REINFORCE = 4,
                ITEM_PROMOTION = 5,
                ITEM_ENCHANT = 6,
                ITEM_REMODEL = 7,
                ITEM_FABRICATION = 8,
                JEWEL_REINFORCE_SUCCESS = 9,
                JEWEL_REINFORCE_FAIL = 10,
                JEWEL_ENCHANT = 11,
                JEWEL_TRANSFORM = 12,
                RANDOM_BOX = 13
            }
        }

        public static class Castle
        {
            public enum RESOURCE
            {
                /// <summary>
                /// Silver is 0 here but 3 in MONEY_TYPE, so a value from one enum cannot be cast to
                /// the other without changing its meaning.
                /// </summary>
                SILVER = 0,
                IRON = 1
            }
        }

        /// <summary>
        /// Var ids of a chance entry.
        /// </summary>
        public enum CHANCE_KEY
        {
            /// <summary>
            /// Both ids lie in the same five-digit range style as the var ids in Enums, 23001 and
            /// 23002.
            /// </summary>
            CHANCE_TID = 23001,
            CHANCE_TYPE = 23002
        }

        public enum CHANCE_TYPE
        {
            /// <summary>
            /// Neither kind is 0, so default(CHANCE_TYPE) is not a named kind.
            /// </summary>
            CHANCE_NORMAL = 1,
            CHANCE_SPECIAL = 2
        }

        public static class CHAT
        {
            public enum CHANNEL_TYPE
            {
                /// <summary>
                /// ALL is 10 here, after the extra channels 6 to 9, while INPUT_TYPE and
                /// OUTPUT_TYPE put ALL at 7.
                /// </summary>
                DEFAULT = 0,
                NORMAL = 1,
                GUILD = 2,
                WHISPER = 3,
                SYSTEM = 4,
                GM = 5,
                WORLD = 6,
                NATION = 7,
                AREA = 8,
                DUNGEON = 9,
                ALL = 10
            }

            /// <summary>
            /// Chat input channels; each shares its number with the OUTPUT_TYPE of the same
            /// name.
            /// </summary>
            public enum INPUT_TYPE
            {
                DEFAULT = 0,
                NORMAL = 1,
                GUILD = 2,
                WHISPER = 3,
                SYSTEM = 4,
                GM = 5,
                /// <summary>
                /// There is no 6 here because BATTLE exists only as an output tab: casting
                /// OUTPUT_TYPE.BATTLE to INPUT_TYPE gives an unnamed value, while every other
                /// output value casts to the input of the same name.
                /// </summary>
                ALL = 7
            }

            /// <summary>
            /// Chat output tabs; DEFAULT is the first and ALL the last (the code loops from one
            /// to the other).
            /// </summary>
            public enum OUTPUT_TYPE
            {
                DEFAULT = 0,
                NORMAL = 1,
                GUILD = 2,
                WHISPER = 3,
                SYSTEM = 4,
                GM = 5,
                BATTLE = 6,
                ALL = 7
            }
        }

        public static class COMMANDER
        {
            /// <summary>
            /// Commander info tabs; the tab buttons pass 1 to 4.
            /// </summary>
            public enum INFO_TYPE
            {
                /// <summary>
                /// NONE at 0 is not among the values 1 to 4 that the tab buttons pass.
                /// </summary>
                NONE = 0,
                SKILL = 1,
                ABILITY = 2,
                EQUIP = 3,
                JEWEL = 4
            }

            public enum MATERIAL_TYPE
            {
                REINFORCE = 0,
                // The base commander: g10_5 lists it under this name, g3_1 under BASE.
                CHAMPION = BASE,
                /// <summary>
                /// CHAMPION takes BASE's value 4 even though BASE is declared below it, so no
                /// member has the value 1. Since (int)CHAMPION == (int)BASE == 4, formatting the
                /// value 4 may print either name.
                /// </summary>
                FORMATION = 2,
                AWAKENING = 3,
                BASE = 4,
                EVOLUTION = 5,
                SYNTHESIS = 6
            }

            public enum SORT_TYPE
            {
                GRADE = 0,
                LEVEL = 1
            }

            public enum WINDOW_INFO_TYPE
            {
                NONE = 0,
                COMMANDER = 1,
                SQUAD_LEFT = 2,
                SQUAD_RIGHT = 3,
                USER_INFO = 4
            }

            public enum WINDOW_TYPE
            {
                NONE = 0,
                REINFORCE = 1,
                INFO = 2,
                EVOLUTION = 3,
                AWAKENING = 4,
                SQUAD = 5,
                SELL = 6,
                SYNTHESIS = 7,
                TRANSFORM = 8,
                READY = 9
            }
        }

        /// <summary>
        /// Column names of the chance tables. The reward columns are numbered: the code
        /// appends the slot (1..6).
        /// </summary>
        public static class CSV_C
        {
            /// <summary>
            /// The three reward prefixes end in an underscore for the slot number:
            /// CHANCE_REWARD_ITEM + 3 gives "CHANCE_REWARD_ITEM_3". CHANCE_TITLE, CHANCE_STRING and
            /// CHANCE_GROUP are whole names.
            /// </summary>
            public const string CHANCE_TITLE = "CHANCE_TITLE";
            public const string CHANCE_STRING = "CHANCE_STRING";
            public const string CHANCE_REWARD_TYPE = "CHANCE_REWARD_TYPE_";
            public const string CHANCE_REWARD_ITEM = "CHANCE_REWARD_ITEM_";
            public const string CHANCE_REWARD_NUM = "CHANCE_REWARD_NUM_";
            public const string CHANCE_GROUP = "CHANCE_GROUP";
        }

        /// <summary>
        /// Table names.
        /// </summary>
        public static class CSV_T
        {
            public const string Chance = "Chance";
            public const string ChanceReward = "ChanceReward";
        }

        public static class GROWTH
        {
            public enum BanAccount
            {
                /// <summary>
                /// NONE is 0, so a ban field that is never set reads as NONE.
                /// </summary>
                NONE = 0,
                BAN = 1
            }
        }

        public static class GUILD_BATTLE
        {
            public enum SELECT_TYPE
            {
                NONE = 0
            }
        }

        public static class INPUT
        {
            public enum EVENT_TYPE
            {
                CLICK = 0,
                PRESS = 1,
                RELEASE = 2
            }
        }

        public static class INVENTORY
        {
            public enum JEWEL_LIST_TYPE
            {
                NORMAL = 0,
                ENCHANT = 1,
                REINFORCE = 2,
                TRANSFORM = 3
            }

            public enum WINDOW_TYPE
            {
                /// <summary>
                /// Unlike COMMANDER.WINDOW_TYPE this enum has no NONE: 0 is REINFORCE, so a field
                /// of this type that is never set reads as REINFORCE.
                /// </summary>
                REINFORCE = 0,
                EQUIP = 1,
                ENCHANT = 2,
                MATERIAL = 3,
                SELL = 4,
                ANALYZE = 5,
                JEWEL_DECOMP = 6,
                JEWEL = 7
            }
        }

        public static class ITEM
        {
            public enum BASE_TYPE
            {
                /// <summary>
                /// CONSUME at 1 and CONSUMPTION at 9 are separate values, and ALL at 10 follows the
                /// nine kinds.
                /// </summary>
                NONE = 0,
                CONSUME = 1,
                MATERIAL = 2,
                WEAPON = 3,
                ARMOR = 4,
                VEHICLE = 5,
                CAPE = 6,
                HELMET = 7,
                ACCESSORY = 8,
                CONSUMPTION = 9,
                ALL = 10
            }

            /// <summary>
            /// Item rarity as the item table stores it (10 steps).
            /// </summary>
            public enum RARITY_TYPE
            {
                /// <summary>
                /// Rarities step by 10 from NORMAL at 10 to MYTH at 60, six named values, so a
                /// value in between, such as 25, names no rarity; RARE at 30 divided by 10 gives
                /// its rank, 3.
                /// </summary>
                NONE = 0,
                NORMAL = 10,
                HIGH = 20,
                RARE = 30,
                HERO = 40,
                LEGEND = 50,
                MYTH = 60
            }

            public enum USE_TYPE
            {
                NONE = 0,
                USER_NAME = 1,
                GUILD_NAME = 2,
                RANDOM_BOX = 3,
                GIFT_BOX = 4
            }
        }

        public enum ITEMINFO_WINDOW_TYPE
        {
            NONE = 0,
            USER_INFO = 1
        }

        public static class LOADING
        {
            public enum ACTION_TYPE
            {
                FADE_IN = 0,
                FADE_OUT = 1
            }

            public enum WINDOW_TYPE
            {
                LOADING = 0,
                BG_BASE = 1,
                BG_RANDOM = 2
            }
        }

        public static class MAIL
        {
            public enum SEND_TYPE
            {
                BASIC_PLAYER = 0,
                GUILD_MASTER = 1
            }
        }

        public static class MAP
        {
            /// <summary>
            /// TILE_TYPE has no members, so default(TILE_TYPE), which is 0, has no name.
            /// </summary>
            public enum TILE_TYPE
            {
            }
        }

        public enum MONEY_TYPE
        {
            NONE = 0,
            GOLD = 1,
            GOLDMIX = 2,
            SILVER = 3,
            SILVERCHECK = 4,
            FOOD = 5,
            ORDER = 6,
            CHAMP = 7,
            ITEM = 8
        }

        public enum PBUFF_TYPE
        {
            MERCENARY = 1,
            FINESSE = 2
        }

        /// <summary>
        /// Player data groups (the first key of a player data read).
        /// </summary>
        public enum PLAYER
        {
            RESOURCE = 0
        }

        public static class REPLAY
        {
            public enum PART_TYPE
            {
                /// <summary>
                /// Each level has an _ALL code at an even number and its _SINGLE code just after it
                /// (CHAPTER 0 and 1, EPISODE 2 and 3, STAGE 4 and 5), so the odd values are the
                /// SINGLE ones.
                /// </summary>
                CHAPTER_ALL = 0,
                CHAPTER_SINGLE = 1,
                EPISODE_ALL = 2,
                EPISODE_SINGLE = 3,
                STAGE_ALL = 4,
                STAGE_SINGLE = 5
            }
        }

        public static class SPECIAL_MISSION
        {
            /// <summary>
            /// 1-based reward column of a special mission; the three spellings name the same
            /// columns.
            /// </summary>
            public enum COLUMN_NUMBER
            {
                /// <summary>
                /// Each value has three names, so (int)GROUP03 == (int)COL_3 == 3 and the three
                /// compare equal; formatting 3 may print any of the three names.
                /// </summary>
                NUMBER_1 = 1,
                COL_1 = 1,
                GROUP01 = 1,
                NUMBER_2 = 2,
                COL_2 = 2,
                GROUP02 = 2,
                NUMBER_3 = 3,
                COL_3 = 3,
                GROUP03 = 3,
                NUMBER_4 = 4,
                COL_4 = 4,
                GROUP04 = 4
            }

            public enum REWARD_TYPE
            {
                NONE = 0,
                RESOURCE = 1,
                ITEM = 2,
                COMMANDER = 3
            }
        }

        public static class SUMMON
        {
            public enum TAB_GROUP_TYPE
            {
                COMMANDER = 0
            }
        }

        public static class WORLD_BATTLE
        {
            public enum WINDOW_TYPE
            {
                SHARERANKING = 0
            }
        }
    }
}
