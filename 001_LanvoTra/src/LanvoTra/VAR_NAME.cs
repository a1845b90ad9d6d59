namespace LanvoTra
{
    /// <summary>
    /// Var ids of the player's own data, passed straight to the player data reads.
    /// </summary>
    public static class VAR_NAME
    {
        public const long VARNAME_GM_MODE = 10400;
        public const long VARNAME_MAX_HAVE_EQUIP = 10401;
        public const long VARNAME_achievement = 10402;
        public const long VARNAME_cash = 10403;
        public const long VARNAME_chance_flag = 10404;
        public const long VARNAME_cmd_tid = 10405;
        public const long VARNAME_curLeaderCmdBasic = 10406;
        public const long VARNAME_curLeaderCmdUID = 10407;
        public const long VARNAME_curOrder = 10408;
        public const long VARNAME_curOrderManToMan = 10409;
        public const long VARNAME_curPlazaPVPWaitingState = 10410;
        public const long VARNAME_curReserveTroops = 10411;
        public const long VARNAME_curSP_State = 10412;
        public const long VARNAME_duel_order = 10413;
        public const long VARNAME_dunMaxPower = 10414;
        public const long VARNAME_energyInstallmentValue = 10415;
        public const long VARNAME_fin_sid_tid = 10416;
        public const long VARNAME_gold = 10020;
        public const long VARNAME_gold_event = 10417;
        public const long VARNAME_level = 10001;
        public const long VARNAME_silver = 10022;
        public const long VARNAME_tribe1_tid = 10418;
    }
}
