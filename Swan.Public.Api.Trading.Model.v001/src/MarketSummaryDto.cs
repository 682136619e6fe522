using System;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

#nullable disable
namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// A market as shown in a market list: its main fields and a summary price. Price is the
    /// child; EqualsExcludingChildren leaves it out.
    /// </summary>
    public class MarketSummaryDto : IMarketSummaryDto, IEquatable<MarketSummaryDto>
    {
        public int Id { get; private set; }

        public string Name { get; private set; }

        public int DecimalPlaces { get; private set; }

        public decimal BetPer { get; private set; }

        public bool TradeViaApi { get; private set; }

        public MarketStatus MarketStatus { get; private set; }

        public int ExchangeId { get; private set; }

        public ProductType MarketType { get; private set; }

        public SettlementType SettlementType { get; private set; }

        public MarketPriceSummaryDto Price { get; private set; }

        /// <summary>
        /// Price starts as an empty object, so Update can update it in place.
        /// </summary>
        internal MarketSummaryDto()
        {
            Price = new MarketPriceSummaryDto();
        }

        /// <summary>
        /// Price is stored as given. Update calls Update on Price, so an instance built here with a
        /// null price cannot take updates.
        /// </summary>
        public MarketSummaryDto(int id, string name, int decimalPlaces, decimal betPer, bool tradeViaApi, MarketStatus marketStatus, int exchangeId, ProductType marketType, SettlementType settlementType, MarketPriceSummaryDto price)
        {
            Id = id;
            Name = name;
            DecimalPlaces = decimalPlaces;
            BetPer = betPer;
            TradeViaApi = tradeViaApi;
            MarketStatus = marketStatus;
            ExchangeId = exchangeId;
            MarketType = marketType;
            SettlementType = settlementType;
            Price = price;
        }

        /// <summary>
        /// Copies every field from update, which must not be null. Price keeps its own instance and
        /// is passed update.Price, so a reference obtained from GetPrice stays the one updated.
        /// </summary>
        internal virtual void Update(MarketSummaryDto update)
        {
            Id = update.Id;
            Name = update.Name;
            DecimalPlaces = update.DecimalPlaces;
            BetPer = update.BetPer;
            TradeViaApi = update.TradeViaApi;
            MarketStatus = update.MarketStatus;
            ExchangeId = update.ExchangeId;
            MarketType = update.MarketType;
            SettlementType = update.SettlementType;
            Price.Update(update.Price);
        }

        /// <summary>
        /// Returns the same Price instance, typed as the summary interface.
        /// </summary>
        public IMarketPriceSummaryDto GetPrice()
        {
            return Price;
        }

        /// <summary>
        /// Two summaries that differ only in Price are equal here. Null gives false.
        /// </summary>
        public bool EqualsExcludingChildren(MarketSummaryDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // string.Equals treats two null names as equal. decimal == compares value, not scale,
            // so 1.5 and 1.50 match.
            return Id == other.Id && string.Equals(Name, other.Name) && DecimalPlaces == other.DecimalPlaces && BetPer == other.BetPer && TradeViaApi == other.TradeViaApi && MarketStatus == other.MarketStatus && ExchangeId == other.ExchangeId && MarketType == other.MarketType && SettlementType == other.SettlementType;
        }

        public bool Equals(MarketSummaryDto other)
        {
            // A null other returns false before other.Price is read. The static Equals treats two
            // null prices as equal.
            return EqualsExcludingChildren(other) && Equals(Price, other.Price);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match keeps equality symmetric between this class and any subclass.
            if (obj.GetType() != GetType()) return false;
            return Equals((MarketSummaryDto)obj);
        }

        public override int GetHashCode()
        {
            // The multiplications by 397 can overflow int. unchecked lets them wrap instead of
            // throwing in a checked build. Example: Id 2 and a null Name give 2 * 397 ^ 0 = 794.
            unchecked
            {
                var hashCode = Id;
                hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ DecimalPlaces;
                hashCode = (hashCode * 397) ^ BetPer.GetHashCode();
                hashCode = (hashCode * 397) ^ TradeViaApi.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)MarketStatus;
                hashCode = (hashCode * 397) ^ ExchangeId;
                hashCode = (hashCode * 397) ^ (int)MarketType;
                hashCode = (hashCode * 397) ^ (int)SettlementType;
                // The hash covers Price and every field that Update changes in place. An instance
                // held as a dictionary key or set member must not be updated.
                hashCode = (hashCode * 397) ^ (Price != null ? Price.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
