using System;
using System.Runtime.Serialization;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

#nullable disable
namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// The current price of one market. Bid and Ask are read widened by SpreadAdjustment, which the
    /// client sets from the account's spread profile.
    /// </summary>
    public class MarketPriceDto : IMarketPriceDto, IEquatable<MarketPriceDto>
    {
        private decimal _bid;
        private decimal _ask;

        public long Id { get; private set; }

        public int MarketId { get; private set; }

        public decimal Bid { get { return _bid - SpreadAdjustment; } private set { _bid = value; } }

        public decimal Ask { get { return _ask + SpreadAdjustment; } private set { _ask = value; } }

        public decimal High { get; private set; }

        public decimal Low { get; private set; }

        public decimal ChangeOnDay { get; private set; }

        public decimal ChangeOnDayPercentage { get; private set; }

        public MarketPriceStateDto State { get; private set; }

        /// <summary>
        /// Half the spread widening, taken off Bid and added to Ask. It is not sent as JSON: the
        /// prices go out as read, already widened.
        /// </summary>
        [IgnoreDataMember]
        public decimal SpreadAdjustment { get; set; }

        /// <summary>
        /// Whether this price's state lets a trade be booked.
        /// </summary>
        public bool CanBookTrade => MarketTradingStatusCalculator.CanBookTradeWithPriceState(State);

        /// <summary>
        /// State starts as an empty object, so Update can update it in place.
        /// </summary>
        internal MarketPriceDto()
        {
            State = new MarketPriceStateDto();
        }

        public MarketPriceDto(long id, int marketId, decimal bid, decimal ask, decimal high, decimal low, decimal changeOnDay, decimal changeOnDayPercentage, MarketPriceStateDto state)
        {
            Id = id;
            MarketId = marketId;
            Bid = bid;
            Ask = ask;
            High = high;
            Low = low;
            ChangeOnDay = changeOnDay;
            ChangeOnDayPercentage = changeOnDayPercentage;
            State = state;
        }

        /// <summary>
        /// Takes update's prices and spread adjustment. State is updated in place.
        /// </summary>
        internal virtual void Update(MarketPriceDto update)
        {
            Id = update.Id;
            MarketId = update.MarketId;
            _bid = update._bid;
            _ask = update._ask;
            High = update.High;
            Low = update.Low;
            ChangeOnDay = update.ChangeOnDay;
            ChangeOnDayPercentage = update.ChangeOnDayPercentage;
            State.Update(update.State);
            SpreadAdjustment = update.SpreadAdjustment;
        }

        /// <summary>
        /// Compares the prices as read, so with the spread adjustment applied.
        /// </summary>
        public bool Equals(MarketPriceDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Id == other.Id && MarketId == other.MarketId && Bid == other.Bid && Ask == other.Ask && High == other.High && Low == other.Low && ChangeOnDay == other.ChangeOnDay && ChangeOnDayPercentage == other.ChangeOnDayPercentage && Equals(State, other.State);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((MarketPriceDto)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Id.GetHashCode();
                hashCode = (hashCode * 397) ^ MarketId;
                hashCode = (hashCode * 397) ^ Bid.GetHashCode();
                hashCode = (hashCode * 397) ^ Ask.GetHashCode();
                hashCode = (hashCode * 397) ^ High.GetHashCode();
                hashCode = (hashCode * 397) ^ Low.GetHashCode();
                hashCode = (hashCode * 397) ^ ChangeOnDay.GetHashCode();
                hashCode = (hashCode * 397) ^ ChangeOnDayPercentage.GetHashCode();
                hashCode = (hashCode * 397) ^ (State != null ? State.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
