/*
 * Numeric var IDs read from the local player's data. The values follow no order. VARNAME_cmd_tid
 * is the only one below 10000, and no two names share a value.
 */
namespace LanvoTra
{
    /// <summary>
    /// Var ids of the player's own data, passed straight to the player data reads.
    /// </summary>
    public static class VAR_NAME
    {
        /// <summary>
        /// Being const, each value is copied into every use when the code is built. A changed ID
        /// takes effect only in code that is rebuilt against it.
        /// </summary>
        public const long VARNAME_GM_MODE = 10010;
        public const long VARNAME_MAX_HAVE_EQUIP = 10005;
        public const long VARNAME_achievement = 10011;
        public const long VARNAME_cash = 10012;
        public const long VARNAME_chance_flag = 10013;
        /// <summary>
        /// Kept as its exact number, outside the range of the others.
        /// </summary>
        public const long VARNAME_cmd_tid = 132;
        public const long VARNAME_curLeaderCmdBasic = 10084;
        public const long VARNAME_curLeaderCmdUID = 10003;
        public const long VARNAME_curOrder = 10015;
        public const long VARNAME_curOrderManToMan = 10016;
        public const long VARNAME_curPlazaPVPWaitingState = 10017;
        public const long VARNAME_curReserveTroops = 10019;
        public const long VARNAME_curSP_State = 10021;
        public const long VARNAME_duel_order = 10023;
        public const long VARNAME_dunMaxPower = 10025;
        public const long VARNAME_energyInstallmentValue = 10026;
        public const long VARNAME_fin_sid_tid = 10027;
        public const long VARNAME_gold = 10020;
        public const long VARNAME_gold_event = 10028;
        public const long VARNAME_level = 10030;
        public const long VARNAME_silver = 10022;
        public const long VARNAME_tribe1_tid = 10032;
    }
}
