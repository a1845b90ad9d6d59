namespace LanvoTra.PlayerData
{
    using System.Collections.Generic;

    /// <summary>The market's trades by trade ID, each an item or a commander trade.</summary>
    public class TradeManager
    {
        private static TradeManager instance = null;
        public static TradeManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new TradeManager();
                return instance;
            }
        }

        private Dictionary<long, Trade> m_TradeH = new Dictionary<long, Trade>();

        /// <summary>A trade list request is out; cleared when its answer arrives.</summary>
        public bool IsTradeSendRequest { get; set; }

        /// <summary>The known trade, or a new one of the given TRADE_TYPE; IsNew tells which.</summary>
        public Trade GetNewTrade(long tradeID, long tradeType, out bool IsNew)
        {
            Trade trade;
            IsNew = !m_TradeH.TryGetValue(tradeID, out trade);
            if (IsNew)
            {
                if (tradeType == (long)TRADE_TYPE.TRADE_TYPE_ITEM)
                    trade = new TradeItem();
                else if (tradeType == (long)TRADE_TYPE.TRADE_TYPE_COMMANDER)
                    trade = new TradeCommander();
                else
                    trade = new Trade();
                m_TradeH.Add(tradeID, trade);
            }
            return trade;
        }
    }
}
