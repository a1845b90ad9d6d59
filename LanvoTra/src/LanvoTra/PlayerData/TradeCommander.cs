/*
 * Trade entry that carries a Commander created with it and reports TRADE_TYPE_COMMANDER.
 */
namespace LanvoTra.PlayerData
{
	public class TradeCommander : Trade
	{
		public Commander m_attatchedCommander = new Commander();
		
		public override TRADE_TYPE GetMyType()
		{
			return TRADE_TYPE.TRADE_TYPE_COMMANDER;
		}
	}
}
