namespace LanvoTra
{
    /// <summary>
    /// Kind of a shop or reward entry; 0 marks an empty slot.
    /// </summary>
    public enum NikeShopItemType
    {
        ITEM = 1,
        MR = 2,
        BOX = 3,
        OBJECT = 4,
        Item = 5,
        Token = 6,
        MONEY = 7,
        ENCHANT = 8,
        NS_ITEM = 9,
        NS_MONEY = 10
    }
}
