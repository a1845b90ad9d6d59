/*
 * Small enums and constant holders used elsewhere in the client. Most of them are read only as
 * numbers that are written to packets or compared with table data. The nested static classes only
 * group the names.
 */
namespace LanvoTra
{
    public enum LanguageArea
    {
        KOREAN = 0,
        JAPAN = 1
    }

    public enum MailType
    {
        BASIC_PLAYER = 0,
        GUILD_MASTER = 1
    }

    public enum SPECIALSTATE
    {
    }

    public enum ItemSlotPosition
    {
    }

    public enum ActionPointType
    {
        ADVLAND = 0,
        PKLAND = 1,
        GROWTHLAND = 2
    }

    public enum SortingDataType
    {
        EnCotractAnimal = 0
    }

    public static class Constant
    {
        public enum NationType
        {
            // The kingdom's squad group, the group CSG27_1 and CSG31_2 check by number.
            KINGDOM = 30
        }
    }

    public static class ItemDef
    {
        public enum Type
        {
            ITEM = 1
        }

        public enum DetailType
        {
            ITEM_SUB_ENCHANT1 = 1,
            ITEM_SUB_ENCHANT2 = 2
        }
    }

    public static class PB
    {
        /// <summary>
        /// GM command codes sent with a GM chat command.
        /// </summary>
        public static class GMActionType
        {
            /// <summary>
            /// These are long constants rather than enum members, so they can be written straight
            /// into a varint packet field without a cast.
            /// </summary>
            public const long GetUserOnline = 1;
            public const long SetSummonZero = 2;
            public const long KickOff = 3;
            public const long UnKickOff = 4;
            public const long BanChat = 5;
            public const long UnBanChat = 6;
        }
    }
}
