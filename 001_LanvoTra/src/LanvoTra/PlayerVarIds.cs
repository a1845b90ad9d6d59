// Var ids of player and commander data. Names that read the same value share its id: player
// level 10030, gold 10020, silver 10022, commander level 105, exp 117, exp required 118.

namespace LanvoTra
{
    public enum Resource
    {
        COMMANDER_SLOT_COUNT = 11320
    }

    public static class PlayerDataControlRevision
    {
        public const long BANCHAT = 11300;
        public const long ChatChannel = 11301;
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
            GUILD_ID = 11200,
            WAR_COMMAND_ID = 11250
        }

        public enum ENUM_COMMANDER
        {
            LEVEL = 105,
            CMD_ENCHANT = 22851,
            CMD_MOS = 22852
        }
    }

    public enum CommanderVarType
    {
        LEVEL = 105,
        GRADE = 22841,
        EQUIP_COUNT = 22842,
        DEPLOYED = 22843,
        BATTLE_PARAM = 22844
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
        enGradeHorzCount = 22911,
        enGradeVertCount = 22912
    }
}
