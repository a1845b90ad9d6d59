/*
 * Read-only view of one gacha entry whose values InventoryBase stores through Update and
 * UpdateDataPair. Each getter reads one COMMAND_ID variable with GetVarValue and returns it raw or
 * cast to an enum.
 */
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
    public class CSLuckyTempleItem : InventoryBase
    {
        public override void Update(long var, long Val, out bool IsNew)
        {
            base.Update(var, Val, out IsNew);
        }

        public override void UpdateDataPair(List<VarDataPair> DataList)
        {
            base.UpdateDataPair(DataList);
        }

        public long GetProductID()
        {
            long lProductID = GetVarValue((long)COMMAND_ID.COMMAND_ID_GACHA_ITEM_PRODUCT_ID);
            return lProductID;
        }

        /// <summary>
        /// The stored number is cast without a range check, so a value with no NikeShopItemType
        /// member still comes back as an enum value.
        /// </summary>
        public NikeShopItemType GetItemType()
        {
            long lItemType = GetVarValue((long)COMMAND_ID.COMMAND_ID_GACHA_ITEM_TYPE);
            return (NikeShopItemType)lItemType;

        }

        public long GetProductAmount()
        {
            long lAmount = GetVarValue((long)COMMAND_ID.COMMAND_ID_GACHA_ITEM_AMOUNT);
            return lAmount;
        }

        public long GetPossible()
        {
            long lPossible = GetVarValue((long)COMMAND_ID.COMMAND_ID_GACHA_ITEM_POSSIBLE_PERCENTAGE);
            return lPossible;
        }

    }

}
