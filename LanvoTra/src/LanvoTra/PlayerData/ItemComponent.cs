/*
 * Item record built on the inventory dictionary, adding typed getters for item fields stored under
 * ItemEnum keys and a static stackability check by item type.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
    public class ItemComponent : InventoryBase
    {
        public ItemComponent() : base()
        {
        }

        public enum ItemGradeGlobalInfo
        {
            ItemGradeGI_General = 10,
            ItemGradeGI_Quality = 20,
            ItemGradeGI_Named = 30,
            ItemGradeGI_Rare = 40,
            ItemGradeGI_Legend = 50,
            ItemGradeGI_Set = 60,
            ItemGradeGI_Mix = 70,
        }

        public override void Update(long var, long Val, out bool IsNew)
        {
            base.Update(var, Val, out IsNew);
        }

        public override void UpdateDataPair(List<VarDataPair> DataList)
        {
            base.UpdateDataPair(DataList);
        }

        public long GetItemUID()
        {
            // The 0 is overwritten: GetData sets GlobalVar.ErrorValue when the UID key is absent,
            // so that is what a missing UID returns.
            long nData = 0;

            GetData((long)ItemEnum.ItemComponent_UID, out nData); 

            return nData;
        }

        /// <summary>
        /// Same pattern as GetItemUID, reading the template key instead.
        /// </summary>
        public long GetItemTID()
        {
            long nData = 0;

            GetData((long)ItemEnum.ItemComponent_TID, out nData);

            return nData;
        }

        /// <summary>
        /// Only potions and usable items count as stackable; every other item type returns false.
        /// </summary>
        public static bool IsOverLabable(ItemType Itemtype)
        {
            switch (Itemtype)
            {
                case ItemType.ItemType_Potion:
                case ItemType.ItemType_Usable_Item:
     
                    return true;
            }
            return false;
        }

        public bool IsPackingItem() // 포장된 아이템인지 확인하기
        {
            long nVar = GlobalVar.ErrorValue;

            // Any positive PackingSort marks the item as packed; zero or negative values mean
            // unpacked.
            GetData((long)ItemEnum.ItemComponent_PackingSort, out nVar);
          
            if (nVar > 0)
            {
                return true;
            }

            return false;
        }
    }
}
