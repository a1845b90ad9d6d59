namespace LanvoTra
{
    /// <summary>
    /// Var ids of the player's own data, passed straight to the player data reads.
    /// </summary>
    public static class VAR_NAME
    {
        public const long VARNAME_GM_MODE = 10040;
        public const long VARNAME_MAX_HAVE_EQUIP = 10041;
        public const long VARNAME_achievement = 10042;
        public const long VARNAME_cash = 10043;
        public const long VARNAME_chance_flag = 10044;
        public const long VARNAME_cmd_tid = 10045;
        public const long VARNAME_curLeaderCmdBasic = 10046;
        public const long VARNAME_curLeaderCmdUID = 10047;
        public const long VARNAME_curOrder = 10048;
        public const long VARNAME_curOrderManToMan = 10049;
        public const long VARNAME_curPlazaPVPWaitingState = 10050;
        public const long VARNAME_curReserveTroops = 10051;
        public const long VARNAME_curSP_State = 10052;
        public const long VARNAME_duel_order = 10053;
        public const long VARNAME_dunMaxPower = 10054;
        public const long VARNAME_energyInstallmentValue = 10055;
        public const long VARNAME_fin_sid_tid = 10056;
        public const long VARNAME_gold = 10020;
        public const long VARNAME_gold_event = 10057;
        public const long VARNAME_level = 10001;
        public const long VARNAME_silver = 10022;
        public const long VARNAME_tribe1_tid = 10058;
    }
}
