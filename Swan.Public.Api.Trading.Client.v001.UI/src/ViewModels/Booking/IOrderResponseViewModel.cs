/*
 * Holds the fields of an order returned from booking: quantity, type, status, price level,
 * currency, optional stop, limit and trailing settings, guarantee flags, reference and expiry.
 */
using System;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    /// <summary>
    /// Booking response.
    /// </summary>
    public interface IOrderResponseViewModel
    {
        decimal Quantity { get; set; }
        OrderType OrderType { get; set; }
        OrderStatus Status { get; set; }
        InstructionIdentifierDto LinkedTradeInstructionIdentifier { get; set; }
        int CurrencyId { get; set; }
        decimal Level { get; set; }
        /// <summary>
        /// Nullable, unlike Distance below, so these contingent values can be left unset.
        /// </summary>
        decimal? ContingentStopDistance { get; set; }
        decimal? ContingentLimitDistance { get; set; }
        decimal? TrailingStep { get; set; }
        bool IsGuaranteed { get; set; }
        bool ContingentIsGuaranteedStop { get; set; }
        string Reference { get; set; }
        DateTime? ExpiryDateTime { get; set; }

        decimal Distance { get; set; }
    }
}
