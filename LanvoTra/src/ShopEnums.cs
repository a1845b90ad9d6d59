/// <summary>
/// Declares enums for the shop, billing, trade and buff code, each with explicit values.
/// BillingShopType, ShopListType and TRADE_TYPE start at 0, and the rest start at 1. Casting 0 to
/// one of the latter gives a value with no named member. Because the values are explicit,
/// reordering the declarations leaves every cast number mapping to the same member.
/// </summary>
public enum BillingShopType
{
    CASH = 0
}

public enum BillItemType
{
    BILL_ITEM_TYPE_ITEM = 1,
    BILL_ITEM_TYPE_MONEY = 2,
    BILL_ITEM_TYPE_CMD = 3
}

public enum CommanderUsesState
{
    COMY = 1
}

public enum ItemPlusEffectVarType
{
    ABILITY_POINT_ADD = 1,
    ADD_DAMAGE_TROOP1 = 2,
    ATTACK_ADD = 3,
    CRI_POINT_ADD = 4,
    CRI_RATE_ADD = 5,
    HIT_POINT_ADD_PERCENT = 6,
    DEFENCE_ADD = 7,
    MAGIC_DAMAGE = 8,
    MAGIC_DEFENCE_ADD = 9,
    REDUCE_DAMAGE_TROOP1 = 10,
    DODGE_RATE_ADD = 11,
    HIT_RATE_ADD = 12,
    SPEED_ADD = 13,
    RESOURCE_GEN = 14
}

public enum ProductDiscountType
{
    DISCOUNT1 = 1,
    DISCOUNT2 = 2,
    DISCOUNT3 = 3
}

public enum ProductOptionIndex
{
    INDEX_1 = 1,
    INDEX_2 = 2,
    INDEX_3 = 3,
    INDEX_4 = 4
}

public enum ShopListType
{
    DEFAULT = 0
}

public enum TRADE_TYPE
{
    TRADE_TYPE_INVALID = 0,
    TRADE_TYPE_ITEM = 1,
    TRADE_TYPE_COMMANDER = 2
}

/// <summary>
/// Kinds of nation buff the server reports.
/// </summary>
public enum BuffType
{
    RES_PLUS = 1,
    ITEM_SELL = 2
}
