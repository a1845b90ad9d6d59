// Var ids of player and commander data. Names that read the same value share its id: player
// level 10001, gold 10020, silver 10022, commander level 105, exp 117, exp required 118.

namespace LanvoTra
{
    public enum Resource
    {
        COMMANDER_SLOT_COUNT = 10320
    }

    public static class PlayerDataControlRevision
    {
        public const long BANCHAT = 10300;
        public const long ChatChannel = 10301;
    }

    public static class CSCommanderData
    {
        /// <summary>
        /// Commander var ids: level, exp, exp required.
        /// </summary>
        public static class ENUMLIST
        {
            public const long VALUE105 = 105;
            public const long VALUE117 = 117;
            public const long VALUE118 = 118;
        }
    }

    public static class CONSTANT
    {
        public enum ENUM_PLAYER
        {
            LEVEL = 10001,
            GUILD_ID = 10200,
            WAR_COMMAND_ID = 10250
        }

        public enum ENUM_COMMANDER
        {
            LEVEL = 105,
            CMD_ENCHANT = 20851,
            CMD_MOS = 20852
        }
    }

    public enum CommanderVarType
    {
        LEVEL = 105,
        GRADE = 20841,
        EQUIP_COUNT = 20842,
        DEPLOYED = 20843,
        BATTLE_PARAM = 20844
    }

    public enum ProtocolEnum
    {
        Var_Commander_BTLBuff = 20811,
        Var_Commander_BTLBufANo = 20812,
        Var_Commander_BTLBufAAdd = 20813,
        Var_Commander_BTLBufBNo = 20814,
        Var_Commander_BTLBufBAdd = 20815,
        Var_Commander_Class = 20816
    }

    public enum FormationPosVarType
    {
        COST = 20821
    }

    public enum PlayerCommander
    {
        enGradeHorzCount = 20911,
        enGradeVertCount = 20912
    }
}
