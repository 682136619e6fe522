/*
 * Read-only view of a position: its identifier, client and trading account ids, market, quantity,
 * current price, open profit and loss, currency, margin requirement and status.
 */
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces.Booking
{
    #region Interface IPositionDto
    public interface IPositionDto
    {
        /// <summary>
        /// This is typed as the concrete PositionIdentifierDto class.
        /// </summary>
        PositionIdentifierDto Identifier { get; }
        int ClientAccountId { get; }
        int TradingAccountId { get; }
        int MarketId { get; }
        string MarketName { get; }
        decimal Quantity { get; }
        decimal CurrentPrice { get; }
        decimal OpenPnL { get; }
        int CurrencyId { get; }
        decimal MarginRequirement { get; }
        PositionStatus Status { get; }
    }
    #endregion
}
