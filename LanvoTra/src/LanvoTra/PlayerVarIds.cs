// Var ids of player data (10001-10158) and commander data (101-184). Names that read the same
// value share its id: level 10030, guild 10018, commander slots 10006, commander level 105.

namespace LanvoTra
{
    public enum Resource
    {
        COMMANDER_SLOT_COUNT = 10006
    }

    public static class PlayerDataControlRevision
    {
        public const long BANCHAT = 10051;
        public const long ChatChannel = 10052;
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
            LEVEL = 10030,
            GUILD_ID = 10018,
            WAR_COMMAND_ID = 10003
        }

        public enum ENUM_COMMANDER
        {
            LEVEL = 105,
            CMD_ENCHANT = 114,
            CMD_MOS = 125
        }
    }

    public enum CommanderVarType
    {
        LEVEL = 105,
        GRADE = 112,
        EQUIP_COUNT = 163,
        DEPLOYED = 164,
        BATTLE_PARAM = 165
    }

    public enum ProtocolEnum
    {
        Var_Commander_BTLBuff = 22811,
        Var_Commander_BTLBufANo = 22812,
        Var_Commander_BTLBufAAdd = 22813,
        Var_Commander_BTLBufBNo = 22814,
        Var_Commander_BTLBufBAdd = 22815,
        Var_Commander_Class = 22816
    }

    public enum FormationPosVarType
    {
        COST = 22821
    }

    public enum PlayerCommander
    {
        enGradeHorzCount = 167,
        enGradeVertCount = 168
    }
}
