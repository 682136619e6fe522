#nullable disable
namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// A market's move from one trading state to another; both may be the same.
    /// </summary>
    public class MarketTradingStateChange
    {
        public MarketTradingState PreviousTradingState { get; private set; }

        public MarketTradingState NewTradingState { get; private set; }

        public MarketTradingStateChange(MarketTradingState previousTradingState, MarketTradingState newTradingState)
        {
            PreviousTradingState = previousTradingState;
            NewTradingState = newTradingState;
        }
    }
}
