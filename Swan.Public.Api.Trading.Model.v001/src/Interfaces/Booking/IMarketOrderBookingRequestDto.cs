namespace Swan.Public.Api.Trading.Model.v001.Interfaces.Booking
{
    public interface IMarketOrderBookingRequestDto
    {
        int MarketId { get; }
        int CurrencyId { get;  }
        decimal Lots { get; }
        /// <summary>
        /// Class references, so either distance may be null; TrailingStep is nullable too.
        /// </summary>
        PriceDistanceDto StopDistance { get; }
        PriceDistanceDto LimitDistance { get; }
        decimal? TrailingStep { get;  }
    }
}
