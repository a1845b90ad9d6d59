/*
 * Base trade entry whose GetMyType reports TRADE_TYPE_INVALID unless a subclass overrides it.
 */
namespace LanvoTra.PlayerData
{
	public class Trade : InventoryBase
	{
		public virtual TRADE_TYPE GetMyType()
		{
			return TRADE_TYPE.TRADE_TYPE_INVALID;
		}
	}
}
