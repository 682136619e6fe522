using System.Linq;
using Swan.Public.Api.Trading.Client.v001.Trades;
using Swan.Public.Api.Trading.Model.v001.Booking;


namespace Swan.Public.Api.Trading.Client.v001.UI.Services.Model
{
    /// <summary>
    /// The client's open trades, keyed by instruction identifier. It stops tracking when the client
    /// is disposed.
    /// </summary>
    public class TradesCollection :
        TradingEntityCollection<InstructionIdentifierDto, TradeDto, TradesCollectionChangedEventArgs, TradeChangedEventArgs>,
            ITradesCollection
    {
        private readonly ISwanClient _client;
        private readonly ITrades _trades;

        public TradesCollection(ISwanClient client, IErrorReportingService errorReportingService)
            : base(errorReportingService)
        {
            _client = client;
            _trades = _client.OpenTrades;
            // Trades are keyed by instruction identifier. A duplicate identifier makes
            // ToDictionary throw ArgumentException.
            Collection = _trades.ToDictionary(dto => dto.InstructionIdentifier);
            _trades.TradesCollectionChanged += TradesOnTradesCollectionChanged;
            _trades.TradeChanged += TradesOnTradeChanged;
            _client.ClientDisposing += ClientOnClientDisposing;
            IsValid = true;
        }

        private void TradesOnTradesCollectionChanged(object sender, TradesCollectionChangedEventArgs tradesCollectionChangedEventArgs)
        {
            var trade = tradesCollectionChangedEventArgs.Trade;
            // The key is taken from the trade itself, the same key the initial snapshot uses.
            OnCollectionChanged(trade.InstructionIdentifier, trade, tradesCollectionChangedEventArgs.Action, tradesCollectionChangedEventArgs);
        }

        private void TradesOnTradeChanged(object sender, TradeChangedEventArgs tradeChangedEventArgs)
        {
            var trade = tradeChangedEventArgs.Trade;
            OnValueChanged(trade.InstructionIdentifier, trade, tradeChangedEventArgs);
        }

        private void ClientOnClientDisposing(object sender, System.EventArgs eventArgs)
        {
            // After this no trade events reach the collection. Collection keeps the last entries
            // it had.
            IsValid = false;
            _client.ClientDisposing -= ClientOnClientDisposing;
            _trades.TradeChanged -= TradesOnTradeChanged;
            _trades.TradesCollectionChanged -= TradesOnTradesCollectionChanged;
        }
    }
}
