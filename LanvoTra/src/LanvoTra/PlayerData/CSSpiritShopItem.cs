/*
 * Read-only view of one spirit shop entry stored in InventoryBase. Product ID and payment type are
 * read from the NIKE_SHOP variable IDs; item ID, cost and sold-out state are read from SPIRIT_SHOP
 * IDs.
 */
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
	public class CSSpiritShopItem : InventoryBase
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
			long lProductID = GetVarValue((long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_PRODUCT_ID);
			return lProductID;
		}
		
		public MoneyType GetProductPayMentType()
		{
			long productPaymentType = GetVarValue((long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_PAYMENT_TYPE);
			return (MoneyType)productPaymentType;
		}
		
		
		public long GetItemID()
		{
			long itemID = -1;
			itemID = GetVarValue((long)COMMAND_ID.COMMAND_ID_SPIRIT_SHOP_ITEM_ID);
			return itemID;
		}
		
		public long GetPrice()
		{
			long lProductPrice = -1;
			lProductPrice = GetVarValue((long)COMMAND_ID.COMMAND_ID_SPIRIT_SHOP_ITEM_COST);
			return lProductPrice;
		}
		
		
		/// <summary>
		/// Only a stored sold-out value of exactly 1 makes the entry unpurchasable. 0, or any other
		/// value, reads as purchasable.
		/// </summary>
		public bool IsPurchasable()
		{
			bool isPurchase = false;
			long soldOut = GetVarValue((long)COMMAND_ID.COMMAND_ID_SPIRIT_SHOP_ITEM_SOLD_OUT);
			if(soldOut == 1) //»óÇ°ÀÌ ÆÇ¸Å¿Ï·áµÇ¸é 1
			{
				isPurchase = false;
			}
			else
			{
				isPurchase = true;
			}
			
			return isPurchase;
		}
	}
}
