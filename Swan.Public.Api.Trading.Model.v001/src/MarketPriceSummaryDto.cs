using System;
using System.Runtime.Serialization;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

#nullable disable
namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// The price carried by a market summary. Bid and Ask are read widened by SpreadAdjustment,
    /// as in MarketPriceDto.
    /// </summary>
    public class MarketPriceSummaryDto : IMarketPriceSummaryDto, IEquatable<MarketPriceSummaryDto>
    {
        private decimal _bid;
        private decimal _ask;

        public long Id { get; private set; }

        /// <summary>
        /// The setter stores the raw value. For example, a stored bid of 100 and ask of 101 with
        /// SpreadAdjustment 0.5 read as Bid 99.5 and Ask 101.5.
        /// </summary>
        public decimal Bid { get { return _bid - SpreadAdjustment; } private set { _bid = value; } }

        public decimal Ask { get { return _ask + SpreadAdjustment; } private set { _ask = value; } }

        public decimal ChangeOnDay { get; private set; }

        public decimal ChangeOnDayPercentage { get; private set; }

        public MarketPriceStateDto State { get; private set; }

        /// <summary>
        /// Half the spread widening, taken off Bid and added to Ask. Not sent as JSON.
        /// </summary>
        [IgnoreDataMember]
        public decimal SpreadAdjustment { get; set; }

        internal MarketPriceSummaryDto()
        {
            State = new MarketPriceStateDto();
        }

        public MarketPriceSummaryDto(long id, decimal bid, decimal ask, decimal changeOnDay, decimal changeOnDayPercentage, MarketPriceStateDto state)
        {
            Id = id;
            Bid = bid;
            Ask = ask;
            ChangeOnDay = changeOnDay;
            ChangeOnDayPercentage = changeOnDayPercentage;
            State = state;
        }

        internal virtual void Update(MarketPriceSummaryDto update)
        {
            Id = update.Id;
            // Copies the raw fields, not Bid and Ask. Those getters already include
            // SpreadAdjustment, so copying them would bake the widening in and apply it again once
            // SpreadAdjustment is copied below.
            _bid = update._bid;
            _ask = update._ask;
            ChangeOnDay = update.ChangeOnDay;
            ChangeOnDayPercentage = update.ChangeOnDayPercentage;
            // State must be non-null on both objects. The parameterless constructor ensures this,
            // but the public one keeps whatever is passed.
            State.Update(update.State);
            SpreadAdjustment = update.SpreadAdjustment;
        }

        public bool Equals(MarketPriceSummaryDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Compares the widened Bid and Ask, so equal raw prices with different
            // SpreadAdjustment are unequal. SpreadAdjustment itself is not compared.
            return Id == other.Id && Bid == other.Bid && Ask == other.Ask && ChangeOnDay == other.ChangeOnDay && ChangeOnDayPercentage == other.ChangeOnDayPercentage && Equals(State, other.State);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((MarketPriceSummaryDto)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Id.GetHashCode();
                // Uses the widened values, matching Equals. Changing SpreadAdjustment changes the
                // hash.
                hashCode = (hashCode * 397) ^ Bid.GetHashCode();
                hashCode = (hashCode * 397) ^ Ask.GetHashCode();
                hashCode = (hashCode * 397) ^ ChangeOnDay.GetHashCode();
                hashCode = (hashCode * 397) ^ ChangeOnDayPercentage.GetHashCode();
                hashCode = (hashCode * 397) ^ (State != null ? State.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
