namespace LanvoTra
{
    public enum MoneyType
    {
        DEFAULT_MONEY = 1,
        SILVER = 2,
        GOLD = 3,
        SILVER_CHECK = 4,
        GOLD_MIX = 5,
        HEART = 6,
        STAMINA = 7,
        Portion = 8,
        Gold = 9,
        MONEY_TYPE_PROP = 10,
        MONEY_TYPE_COMMANDER = 11,
        MONEY_TYPE_SILVER = 12,
        MONEY_TYPE_GOLD = 13,
        MONEY_TYPE_BOND = 14,
        BRONZE = 15,
        HONOR = 16,
        MP = 17,
        TP = 18,
        IRON = 19,
        REWARD_GOLD2 = 20,
        CHAOS_POINT = 21,
        PT_COIN_ID = 22,
        MoneyType_Banana = 23,
        MoneyType_SE = 24,
        MoneyType_Set = 25,
        MoneyType_StarCandy = 26,
        MoneyType_CannedBean = 27,
        MoneyType_CoconutGrove = 28,
        MoneyType_Star = 29,
        MoneyType_ShootingStar = 30,
        MT_GOLD = 31
    }
}
