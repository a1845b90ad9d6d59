/*
 * Inventory record with no logic of its own; both update paths forward unchanged to InventoryBase.
 */
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
	public class CSChance : InventoryBase
	{
		public override void Update(long var, long Val, out bool IsNew)
		{
			base.Update(var, Val, out IsNew);
		}
		public override void UpdateDataPair(List<VarDataPair> DataList)
		{
			base.UpdateDataPair(DataList);
		}
	}
}
