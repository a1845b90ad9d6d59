namespace LanvoTra
{
    public enum NikeShopItemType
    {
        ITEM = 0,
        MR = 1,
        BOX = 2,
        OBJECT = 3,
        Item = 4,
        Token = 5,
        MONEY = 6,
        ENCHANT = 7,
        NS_ITEM = 8,
        NS_MONEY = 9
    }
}
