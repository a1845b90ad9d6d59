namespace LanvoTra
{
    /// <summary>
    /// Currency ids as the tables store them. The top bars pass gold as 100, silver
    /// (MP) as 20 and order (TP) as 40; the other ids start at 200, clear of the raw
    /// 10, 20, 40 and 80 the code also uses.
    /// </summary>
    public enum MoneyType
    {
        GOLD = 100,
        MP = 20,
        TP = 40,
        DEFAULT_MONEY = 200,
        SILVER = 201,
        SILVER_CHECK = 202,
        GOLD_MIX = 203,
        HEART = 204,
        STAMINA = 205,
        Portion = 206,
        Gold = 207,
        MONEY_TYPE_PROP = 208,
        MONEY_TYPE_COMMANDER = 209,
        MONEY_TYPE_SILVER = 210,
        MONEY_TYPE_GOLD = 211,
        MONEY_TYPE_BOND = 212,
        BRONZE = 213,
        HONOR = 214,
        IRON = 215,
        REWARD_GOLD2 = 216,
        CHAOS_POINT = 217,
        PT_COIN_ID = 218,
        MoneyType_Banana = 219,
        MoneyType_SE = 220,
        MoneyType_Set = 221,
        MoneyType_StarCandy = 222,
        // The names CSPlayer.GetMoneyByType reads silver, silver check, gold and gold with event
        // gold under.
        MoneyType_CannedBean = SILVER,
        MoneyType_CoconutGrove = SILVER_CHECK,
        MoneyType_Star = GOLD,
        MoneyType_ShootingStar = GOLD_MIX,
        MT_GOLD = 227
    }
}
