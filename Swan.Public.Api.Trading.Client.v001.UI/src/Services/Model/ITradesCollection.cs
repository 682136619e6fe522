namespace Swan.Public.Api.Trading.Client.v001.UI.Services.Model
{
    using Swan.Public.Api.Trading.Client.v001.Trades;
    using Swan.Public.Api.Trading.Model.v001.Booking;

    /// <summary>
    /// Open trades, keyed by instruction identifier.
    /// </summary>
    public interface ITradesCollection : ITradingEntityCollection<InstructionIdentifierDto, TradeDto, TradesCollectionChangedEventArgs, TradeChangedEventArgs>
    {
    }
}
