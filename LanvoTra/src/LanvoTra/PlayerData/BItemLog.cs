/*
 * An inventory type whose overrides only forward to InventoryBase, so it behaves exactly like the
 * base class.
 */
using UnityEngine;
using System.Collections.Generic;

using LanvoTra;

namespace LanvoTra.PlayerData
{
    public class BItemLog : InventoryBase
    {
        public BItemLog()
        {

        }
        
        override public void Update(long var, long Val, out bool IsNew)
        {
            base.Update(var, Val, out IsNew);
        }

        override public void UpdateDataPair(List<VarDataPair> DataList)
        {
            base.UpdateDataPair(DataList);
        }
    }
}
