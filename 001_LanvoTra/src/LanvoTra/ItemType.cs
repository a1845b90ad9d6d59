namespace LanvoTra
{
    public enum ItemType
    {
        ITEMTYPE_WEAPON = 1,
        ITEMTYPE_SHIELD = 2,
        ITEMTYPE_ANIMAL = 3,
        ITEMTYPE_CLOAK = 4,
        ITEMTYPE_ACCESSORY = 5,
        ITEMTYPE_HELMET = 6,
        ITEMTYPE_SPIRIT = 7,
        ITEMTYPE_MATERIAL = 8,
        ITEMTYPE_CONSUME = 9,
        ITEM_CATEGORY = 10,
        COUNSEL_BOOK = 11,
        CHAOS_INVENTORY_INCREASE = 12,
        Character_Item = 13,
        Resource_Item = 14,
        BOX = 15,
        STAR = 16,
        ItemType_Potion = 17,
        ItemType_Usable_Item = 18
    }
}
