/*
 * Trade entry that carries an ItemComponent created with it and reports TRADE_TYPE_ITEM.
 */
namespace LanvoTra.PlayerData
{
	public class TradeItem : Trade
	{
		public ItemComponent m_attatchedItem = new ItemComponent();

		public override TRADE_TYPE GetMyType()
		{
			return TRADE_TYPE.TRADE_TYPE_ITEM;
		}
	}
}
