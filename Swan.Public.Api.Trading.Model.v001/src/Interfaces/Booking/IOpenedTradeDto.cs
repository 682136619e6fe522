using System;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces.Booking
{
    public interface IOpenedTradeDto
    {
        InstructionIdentifierDto InstructionIdentifier { get; }
        decimal Quantity { get; }
        decimal NewOpenQuantity { get; }
        int CurrencyId { get;  }
        decimal TradePrice { get; }
        decimal RequestedPrice { get; }
        string Reference { get; }
        /// <summary>
        /// Nullable, so a trade may carry no market expiry.
        /// </summary>
        DateTime? MarketExpiry { get; }
    }
}
