/*
 * Exposes one shop entry's values, stored in InventoryBase by Update and UpdateDataPair, through
 * getters that each read one COMMAND_ID variable and cast it where an enum is wanted. Two methods
 * turn those values into display text. GetImg_DisCount matches the stored discount rate against
 * rate ranges in the NikeShopDiscount CSV table to pick a label key. GetOptionType builds a "name
 * : value" line for one of four option slots from the ItemPlusProperty table and CSItemBasicInfo.
 * Both read their tables through CSVDataParser.Instance.
 */
using System.Collections.Generic;
using System.Text;

namespace LanvoTra.PlayerData
{
    public class CSNikeShopItem : InventoryBase
    {
        public override void Update(long var, long Val, out bool IsNew)
        {
            base.Update(var, Val, out IsNew);
        }

        public override void UpdateDataPair(List<VarDataPair> DataList)
        {
            base.UpdateDataPair(DataList);
        }


        public NikeShopItemType GetItemType()
        {
            long lItemType = GetVarValue((long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_TYPE);
            return (NikeShopItemType)lItemType;

        }

        public long GetProductID()
        {
            long lProductID = GetVarValue((long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_PRODUCT_ID);
            return lProductID;
        }

        public MoneyType GetProductPayMentType()
        {
            long lProductPaymentType = GetVarValue((long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_PAYMENT_TYPE);
            return (MoneyType)lProductPaymentType;
        }


        public long GetProductPrice()
        {
            long lProductPrice = GetVarValue((long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_COST);
            return lProductPrice;
        }

        public long GetProductAmount()
        {
            long lAmount = GetVarValue((long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_AMOUNT);
            return lAmount;
        }

        public long GetProductDiscount()
        {
            long lDiscount = GetVarValue((long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_DISCOUNT_RATE);
            return lDiscount;
        }

        public long GetBuyPossible()
        {
            long lPossible = GetVarValue((long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_BUY_POSSIBLE);
            return lPossible;
        }

        public string GetImg_DisCount()
        {
            // lDis stays 0 when the table is missing or no row's range holds the rate; the switch
            // below then decides on 0.
            long lDis = 0;   
            CSVStream _NikeShopEventTable = CSVDataParser.Instance.GetCSVTable("NikeShopDiscount");
            if (_NikeShopEventTable != null)
            {
                long lRate = GetProductDiscount();

                List<string> lKeyList = _NikeShopEventTable.GetKeyList();

                for (int i = 0, icnt = lKeyList.Count; i < icnt; i++)
                {
                    string key = lKeyList[i];

                    long llevel_min = _NikeShopEventTable.GetIntData(key, "NSD_DISCOUNT_MIN_RATE");
                    long llevel_max = _NikeShopEventTable.GetIntData(key, "NSD_DISCOUNT_MAX_RATE");

                    // Ranges are half-open, with min inclusive and max exclusive, so rows sharing
                    // a boundary never both match. For example, rate 50 against rows [30,50) and
                    // [50,100) matches only the second. The first matching key in key-list order
                    // wins.
                    if (llevel_min <= lRate && lRate < llevel_max)
                    {
                        // The discount type comes from the matched row's key through
                        // CSVStream.GetInt, not from a column of that row.
                        lDis = CSVStream.GetInt(key);
                        break;
                    }
                }
                lKeyList = null;
            }

            // Only the three listed ProductDiscountType values produce a key; any other value
            // returns null, so callers must handle null.
            switch (lDis)
            {
                case (long)ProductDiscountType.DISCOUNT1: return "UI_219";      //400%
                case (long)ProductDiscountType.DISCOUNT2: return "UI_218";      //200%
                case (long)ProductDiscountType.DISCOUNT3: return "UI_217";      //150%
            }
            return null;
        }

        /// <summary>
        /// Reads the option type for slot a_Index, matched against ProductOptionIndex INDEX_1 to
        /// INDEX_4. An index outside those four, or a type of 0 or below, leaves the builder empty
        /// and returns an empty string.
        /// </summary>
        public string GetOptionType(long a_Index)
        {
            StringBuilder sb = new StringBuilder();
            long lType = 0;
            long lValue = 0;

            switch (a_Index)
            {
                case (long)ProductOptionIndex.INDEX_1:
                    lType = GetVarValue((long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_OPTION_TYPE1);
                    break;

                case (long)ProductOptionIndex.INDEX_2:
                    lType = GetVarValue((long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_OPTION_TYPE2);
                    break;

                case (long)ProductOptionIndex.INDEX_3:
                    lType = GetVarValue((long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_OPTION_TYPE3);
                    break;

                case (long)ProductOptionIndex.INDEX_4:
                    lType = GetVarValue((long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_OPTION_TYPE4);
                    break;

            }

            // The option value is read only for a positive type, using the same slot mapping as
            // the type.
            if (lType > 0)
            {

                switch (a_Index)
                {
                    case (long)ProductOptionIndex.INDEX_1:
                        lValue = GetVarValue((long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_OPTION_VALUE1);
                        break;

                    case (long)ProductOptionIndex.INDEX_2:
                        lValue = GetVarValue((long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_OPTION_VALUE2);
                        break;

                    case (long)ProductOptionIndex.INDEX_3:
                        lValue = GetVarValue((long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_OPTION_VALUE3);
                        break;

                    case (long)ProductOptionIndex.INDEX_4:
                        lValue = GetVarValue((long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_OPTION_VALUE4);
                        break;
                }

                if (lType > 0)
                {
                    //lType¿¡ ÇØ´çµÇ´Â ¿É¼ÇÀÌ¸§ ¿ä±¸
                    sb.Append(CSVDataParser.Instance.GetKoreanName("ItemPlusProperty", "IPP_KORNAME", lType));
                    sb.Append(" : ");
                    sb.Append(string.Empty);

                    // The property's English name decides the format. Percent abilities pass the
                    // stored integer through GetItemAbilityValue and print the float with
                    // ToString, which uses the current culture's decimal separator, then a "%".
                    // Others print the raw integer. If GetItemAbilityValue gave 1.5, the text
                    // would end " : 1.5%".
                    string ItemPadDataName = CSVDataParser.Instance.GetCSVData("ItemPlusProperty", "IPP_ENGNAME", lType);
                    if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(ItemPadDataName))
                    {
                        float fValue = CSItemBasicInfo.Instance.GetItemAbilityValue(ItemPadDataName, lValue);
                        sb.Append(fValue.ToString());
                        sb.Append("%");
                    }
                    else
                    {
                        sb.Append(lValue.ToString());
                    }

                }
            }
            return sb.ToString();
        }

    }
}
