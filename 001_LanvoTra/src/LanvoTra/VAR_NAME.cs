namespace LanvoTra
{
    /// <summary>
    /// Var ids of the player's own data, passed straight to the player data reads.
    /// </summary>
    public static class VAR_NAME
    {
        public const long VARNAME_GM_MODE = 11400;
        public const long VARNAME_MAX_HAVE_EQUIP = 11401;
        public const long VARNAME_achievement = 11402;
        public const long VARNAME_cash = 11403;
        public const long VARNAME_chance_flag = 11404;
        public const long VARNAME_cmd_tid = 11405;
        public const long VARNAME_curLeaderCmdBasic = 11406;
        public const long VARNAME_curLeaderCmdUID = 11407;
        public const long VARNAME_curOrder = 11408;
        public const long VARNAME_curOrderManToMan = 11409;
        public const long VARNAME_curPlazaPVPWaitingState = 11410;
        public const long VARNAME_curReserveTroops = 11411;
        public const long VARNAME_curSP_State = 11412;
        public const long VARNAME_duel_order = 11413;
        public const long VARNAME_dunMaxPower = 11414;
        public const long VARNAME_energyInstallmentValue = 11415;
        public const long VARNAME_fin_sid_tid = 11416;
        public const long VARNAME_gold = 10020;
        public const long VARNAME_gold_event = 11417;
        public const long VARNAME_level = 10030;
        public const long VARNAME_silver = 10022;
        public const long VARNAME_tribe1_tid = 11418;
    }
}
