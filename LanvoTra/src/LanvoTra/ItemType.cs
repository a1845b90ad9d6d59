/*
 * Item kinds by number. The values are not in ascending order. ITEM_CATEGORY has the same value as
 * ITEMTYPE_WEAPON, so a cast from 10, or a switch on 10, cannot tell the two apart.
 */
namespace LanvoTra
{
    public enum ItemType
    {
        // The equipment types are the Item table's ITEM_TYPE (CSItemBasicInfo.IsItemType_Weapon..Accessory).
        ITEMTYPE_WEAPON = 10,
        ITEMTYPE_SHIELD = 20,
        ITEMTYPE_ANIMAL = 30,
        ITEMTYPE_CLOAK = 40,
        ITEMTYPE_ACCESSORY = 60,
        ITEMTYPE_HELMET = 50,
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
