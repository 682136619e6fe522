/*
 * Holds one tradable market's settings, order permissions, trading calendar, guarantee terms,
 * breaks and current price as an immutable-from-outside data object. Values arrive through the
 * full constructor or by copying any IMarketDto, and only the internal Update method changes an
 * existing instance afterwards. The computed Closed, Expired and Can* properties read MarketStatus
 * and Price.State, and three of them hand the decision to MarketTradingStatusCalculator. Two
 * equality methods exist: Equals compares every property including Price, while
 * EqualsExcludingChildren leaves Price out. GetHashCode folds all properties, Price included, with
 * a multiply-by-397-and-XOR scheme.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Swan.CodeGeneration.Bcl;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Model.v001 {
	/// <summary>
	/// Serves as the concrete type behind four interfaces at once, so one instance can be handed to
	/// market, financial-profile and trading-status code without conversion. Every property has a
	/// private setter, so after construction only Update inside this class can change state.
	/// </summary>
	public class MarketDto : IMarketDto, IFinancialProfileMarketDto, IEquatable<MarketDto>, IMarketTradingMarketStatusEntity {
		public int Id { get; private set; }
		public string Name { get; private set; }
		public ProductType MarketType { get; private set; }
		public LifecycleType LifecycleType { get; private set; }
		public UnderlyingType UnderlyingType { get; private set; }
		public int CurrencyId { get; private set; }
		public int DecimalPlaces { get; private set; }
		public decimal MaxStake { get; private set; }
		public decimal MinStake { get; private set; }
		public decimal OurSizeLong { get; private set; }
		public decimal OurSizeShort { get; private set; }
		public decimal OurSizeLongFast { get; private set; }
		public decimal OurSizeShortFast { get; private set; }
		public decimal BetPer { get; private set; }
		public bool TradeViaApi { get; private set; }
		public MarketStatus MarketStatus { get; private set; }
		public bool AllowSimpleOrders { get; private set; }
		public bool AllowContingentOrders { get; private set; }
		public bool AllowTrailingOrders { get; private set; }
		public bool AllowGuaranteedOrders { get; private set; }
		public string BasisOfExpiry { get; private set; }
		public string BasisOfLastTrading { get; private set; }
		/// <summary>
		/// RolloverDate, LastTradingDate and ExpiryDate are nullable, so "no date" is stored as
		/// null and compares equal only to another null.
		/// </summary>
		public DateTime? RolloverDate { get; private set; }
		public DateTime? LastTradingDate { get; private set; }
		public bool IsTwentyFourHours { get; private set; }
		/// <summary>
		/// Open and close times are nullable TimeSpans that sit alongside the IsTwentyFourHours
		/// flag, which is kept as its own separate property.
		/// </summary>
		public TimeSpan? MarketOpenTime { get; private set; }
		public TimeSpan? MarketCloseTime { get; private set; }
		public decimal GuaranteedCharge { get; private set; }
		public DistanceType GuaranteedChargeType { get; private set; }
		public decimal GuaranteedMinDistance { get; private set; }
		public DistanceType GuaranteedMinDistanceType { get; private set; }
		public int ExchangeId { get; private set; }
		public decimal MinMarginRequirement { get; private set; }
		public SettlementType SettlementType { get; private set; }
		/// <summary>
		/// Holds whatever list reference the constructor or Update was given; no copy is made, so
		/// changes to that list from outside show up here.
		/// </summary>
		public System.Collections.Generic.IList<UnderlyingBreakDto> UnderlyingBreaks { get; private set; }
		/// <summary>
		/// Must be non-null for Update, CanBookTrade, CanPlaceOrder and CanPlaceLinkedOrder,
		/// because each of them dereferences Price.
		/// </summary>
		public MarketPriceDto Price { get; private set; }
		public DateTime? ExpiryDate { get; private set; }
		#pragma warning disable 1591

		/// <summary>
		/// Builds an empty instance for internal use, with a fresh empty UnderlyingBreaks list and
		/// a new MarketPriceDto, so Price-dependent members can be used without a null check.
		/// </summary>
		internal MarketDto() {
			this.Id = default(System.Int32);
			this.Name = default(System.String);
			this.MarketType = default(global::Swan.Public.Api.Trading.Model.v001.ProductType);
			this.LifecycleType = default(global::Swan.Public.Api.Trading.Model.v001.LifecycleType);
			// Starts at UnderlyingType.NotSet rather than the enum's default value, so a market
			// that was never filled in reads as explicitly unset.
			this.UnderlyingType = global::Swan.Public.Api.Trading.Model.v001.UnderlyingType.NotSet;
			this.CurrencyId = default(System.Int32);
			this.DecimalPlaces = default(System.Int32);
			this.MaxStake = default(System.Decimal);
			this.MinStake = default(System.Decimal);
			this.OurSizeLong = default(System.Decimal);
			this.OurSizeShort = default(System.Decimal);
			this.OurSizeLongFast = default(System.Decimal);
			this.OurSizeShortFast = default(System.Decimal);
			this.BetPer = default(System.Decimal);
			this.TradeViaApi = default(System.Boolean);
			this.MarketStatus = default(global::Swan.Public.Api.Trading.Model.v001.MarketStatus);
			this.AllowSimpleOrders = default(System.Boolean);
			this.AllowContingentOrders = default(System.Boolean);
			this.AllowTrailingOrders = default(System.Boolean);
			this.AllowGuaranteedOrders = default(System.Boolean);
			this.BasisOfExpiry = default(System.String);
			this.BasisOfLastTrading = default(System.String);
			this.RolloverDate = default(System.DateTime?);
			this.LastTradingDate = default(System.DateTime?);
			this.IsTwentyFourHours = default(System.Boolean);
			this.MarketOpenTime = default(System.TimeSpan?);
			this.MarketCloseTime = default(System.TimeSpan?);
			this.GuaranteedCharge = default(System.Decimal);
			// Both guarantee distance types start at DistanceType.Points instead of default; the
			// matching charge and distance values start at zero.
			this.GuaranteedChargeType = global::Swan.Public.Api.Trading.Model.v001.DistanceType.Points;
			this.GuaranteedMinDistance = default(System.Decimal);
			this.GuaranteedMinDistanceType = global::Swan.Public.Api.Trading.Model.v001.DistanceType.Points;
			this.ExchangeId = default(System.Int32);
			this.MinMarginRequirement = default(System.Decimal);
			this.SettlementType = default(global::Swan.Public.Api.Trading.Model.v001.SettlementType);
			this.UnderlyingBreaks = new global::System.Collections.Generic.List<global::Swan.Public.Api.Trading.Model.v001.UnderlyingBreakDto>();
			this.Price = new global::Swan.Public.Api.Trading.Model.v001.MarketPriceDto();
			this.ExpiryDate = default(System.DateTime?);
		}
		/// <summary>
		/// Copies every property from any IMarketDto by chaining to the public constructor. The
		/// list and price references are shared with the source instead of being cloned, so the new
		/// instance and the source point to the same UnderlyingBreaks list and Price object.
		/// </summary>
		internal MarketDto(IMarketDto dto)
			: this(dto.Id, dto.Name, dto.MarketType, dto.LifecycleType, dto.UnderlyingType, dto.CurrencyId, dto.DecimalPlaces, dto.MaxStake, dto.MinStake, dto.OurSizeLong, dto.OurSizeShort, dto.OurSizeLongFast, dto.OurSizeShortFast, dto.BetPer, dto.TradeViaApi, dto.MarketStatus, dto.AllowSimpleOrders, dto.AllowContingentOrders, dto.AllowTrailingOrders, dto.AllowGuaranteedOrders, dto.BasisOfExpiry, dto.BasisOfLastTrading, dto.RolloverDate, dto.LastTradingDate, dto.IsTwentyFourHours, dto.MarketOpenTime, dto.MarketCloseTime, dto.GuaranteedCharge, dto.GuaranteedChargeType, dto.GuaranteedMinDistance, dto.GuaranteedMinDistanceType, dto.ExchangeId, dto.MinMarginRequirement, dto.SettlementType, dto.UnderlyingBreaks, dto.Price, dto.ExpiryDate) {
		}
		/// <summary>
		/// Assigns each argument directly with no validation, so null names, lists or prices are
		/// stored as given, and a null Price makes the Price-dependent members throw later.
		/// </summary>
		public MarketDto(int id, string name, ProductType marketType, LifecycleType lifecycleType, UnderlyingType underlyingType, int currencyId, int decimalPlaces, decimal maxStake, decimal minStake, decimal ourSizeLong, decimal ourSizeShort, decimal ourSizeLongFast, decimal ourSizeShortFast, decimal betPer, bool tradeViaApi, MarketStatus marketStatus, bool allowSimpleOrders, bool allowContingentOrders, bool allowTrailingOrders, bool allowGuaranteedOrders, string basisOfExpiry, string basisOfLastTrading, DateTime? rolloverDate, DateTime? lastTradingDate, bool isTwentyFourHours, TimeSpan? marketOpenTime, TimeSpan? marketCloseTime, decimal guaranteedCharge, DistanceType guaranteedChargeType, decimal guaranteedMinDistance, DistanceType guaranteedMinDistanceType, int exchangeId, decimal minMarginRequirement, SettlementType settlementType, System.Collections.Generic.IList<UnderlyingBreakDto> underlyingBreaks, MarketPriceDto price, DateTime? expiryDate) {
			this.Id = id;
			this.Name = name;
			this.MarketType = marketType;
			this.LifecycleType = lifecycleType;
			this.UnderlyingType = underlyingType;
			this.CurrencyId = currencyId;
			this.DecimalPlaces = decimalPlaces;
			this.MaxStake = maxStake;
			this.MinStake = minStake;
			this.OurSizeLong = ourSizeLong;
			this.OurSizeShort = ourSizeShort;
			this.OurSizeLongFast = ourSizeLongFast;
			this.OurSizeShortFast = ourSizeShortFast;
			this.BetPer = betPer;
			this.TradeViaApi = tradeViaApi;
			this.MarketStatus = marketStatus;
			this.AllowSimpleOrders = allowSimpleOrders;
			this.AllowContingentOrders = allowContingentOrders;
			this.AllowTrailingOrders = allowTrailingOrders;
			this.AllowGuaranteedOrders = allowGuaranteedOrders;
			this.BasisOfExpiry = basisOfExpiry;
			this.BasisOfLastTrading = basisOfLastTrading;
			this.RolloverDate = rolloverDate;
			this.LastTradingDate = lastTradingDate;
			this.IsTwentyFourHours = isTwentyFourHours;
			this.MarketOpenTime = marketOpenTime;
			this.MarketCloseTime = marketCloseTime;
			this.GuaranteedCharge = guaranteedCharge;
			this.GuaranteedChargeType = guaranteedChargeType;
			this.GuaranteedMinDistance = guaranteedMinDistance;
			this.GuaranteedMinDistanceType = guaranteedMinDistanceType;
			this.ExchangeId = exchangeId;
			this.MinMarginRequirement = minMarginRequirement;
			this.SettlementType = settlementType;
			this.UnderlyingBreaks = underlyingBreaks;
			this.Price = price;
			this.ExpiryDate = expiryDate;
		}
		/// <summary>
		/// Overwrites this instance's state with the state of another MarketDto, property by
		/// property. A null update throws NullReferenceException at the first access. Because the
		/// hash includes every property, updating an instance that is stored as a dictionary key or
		/// set member changes its hash code while it is stored.
		/// </summary>
		internal virtual void Update(MarketDto update) {
			this.Id = update.Id;
			this.Name = update.Name;
			this.MarketType = update.MarketType;
			this.LifecycleType = update.LifecycleType;
			this.UnderlyingType = update.UnderlyingType;
			this.CurrencyId = update.CurrencyId;
			this.DecimalPlaces = update.DecimalPlaces;
			this.MaxStake = update.MaxStake;
			this.MinStake = update.MinStake;
			this.OurSizeLong = update.OurSizeLong;
			this.OurSizeShort = update.OurSizeShort;
			this.OurSizeLongFast = update.OurSizeLongFast;
			this.OurSizeShortFast = update.OurSizeShortFast;
			this.BetPer = update.BetPer;
			this.TradeViaApi = update.TradeViaApi;
			this.MarketStatus = update.MarketStatus;
			this.AllowSimpleOrders = update.AllowSimpleOrders;
			this.AllowContingentOrders = update.AllowContingentOrders;
			this.AllowTrailingOrders = update.AllowTrailingOrders;
			this.AllowGuaranteedOrders = update.AllowGuaranteedOrders;
			this.BasisOfExpiry = update.BasisOfExpiry;
			this.BasisOfLastTrading = update.BasisOfLastTrading;
			this.RolloverDate = update.RolloverDate;
			this.LastTradingDate = update.LastTradingDate;
			this.IsTwentyFourHours = update.IsTwentyFourHours;
			this.MarketOpenTime = update.MarketOpenTime;
			this.MarketCloseTime = update.MarketCloseTime;
			this.GuaranteedCharge = update.GuaranteedCharge;
			this.GuaranteedChargeType = update.GuaranteedChargeType;
			this.GuaranteedMinDistance = update.GuaranteedMinDistance;
			this.GuaranteedMinDistanceType = update.GuaranteedMinDistanceType;
			this.ExchangeId = update.ExchangeId;
			this.MinMarginRequirement = update.MinMarginRequirement;
			this.SettlementType = update.SettlementType;
			// Takes over the incoming list reference, so this instance and the update source now
			// share one list.
			this.UnderlyingBreaks = update.UnderlyingBreaks;
			// Unlike every other property, Price is not replaced. It is updated in place through
			// MarketPriceDto.Update, so anyone already holding this.Price sees the new values.
			// This line requires both this.Price and update.Price to be present.
			this.Price.Update(update.Price);
			this.ExpiryDate = update.ExpiryDate;
		}
		/// <summary>
		/// True for exactly four statuses: Closed, ExchangeBreak, ExchangeOnHoliday and
		/// ExchangeClosed. Any other status, including the two that Expired checks, gives false.
		/// </summary>
		public virtual bool Closed => this.MarketStatus == MarketStatus.Closed || this.MarketStatus == MarketStatus.ExchangeBreak || this.MarketStatus == MarketStatus.ExchangeOnHoliday || this.MarketStatus == MarketStatus.ExchangeClosed;
		/// <summary>
		/// True only for NotTradingYet and FinishedTrading, so a market that has not started yet
		/// also counts as expired here.
		/// </summary>
		public virtual bool Expired => this.MarketStatus == MarketStatus.NotTradingYet || this.MarketStatus == MarketStatus.FinishedTrading;
		/// <summary>
		/// Passes the whole market together with the current price state to
		/// MarketTradingStatusCalculator; no check is made here.
		/// </summary>
		public virtual bool CanBookTrade => MarketTradingStatusCalculator.CanBookTrade(this, Price.State);
		/// <summary>
		/// Demands AllowSimpleOrders first. When that flag is false the result is false and the
		/// calculator is never called.
		/// </summary>
		public virtual bool CanPlaceOrder => AllowSimpleOrders && MarketTradingStatusCalculator.CanPlaceOrder(this, Price.State);
		/// <summary>
		/// Uses the same calculator check as CanPlaceOrder but skips the AllowSimpleOrders gate, so
		/// linked orders may be allowed on a market that refuses simple orders.
		/// </summary>
		public virtual bool CanPlaceLinkedOrder => MarketTradingStatusCalculator.CanPlaceOrder(this, Price.State);
		/// <summary>
		/// Returns the same Price object typed as IMarketPriceSummaryDto, not a copy.
		/// </summary>
		public IMarketPriceSummaryDto GetPrice() {
			return Price;
		}

		/// <summary>
		/// Compares every property except Price. Null returns false and the same reference returns
		/// true before any field is read.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2225: Operator overloads have named alternates", 
			Justification = "Useful for testing")]
		public bool EqualsExcludingChildren(MarketDto other) {
			if (ReferenceEquals(null, other)) 
				return false;
			
			if (ReferenceEquals(this, other)) 
				return true;
			
			// Strings use the static string.Equals, which is ordinal and treats two nulls as
			// equal. Nullable dates and times count as equal when both are null.
			return Id == other.Id && string.Equals(Name, other.Name) && MarketType == other.MarketType && LifecycleType == other.LifecycleType && UnderlyingType == other.UnderlyingType && CurrencyId == other.CurrencyId && DecimalPlaces == other.DecimalPlaces && MaxStake == other.MaxStake && MinStake == other.MinStake && OurSizeLong == other.OurSizeLong && OurSizeShort == other.OurSizeShort && OurSizeLongFast == other.OurSizeLongFast && OurSizeShortFast == other.OurSizeShortFast && BetPer == other.BetPer && TradeViaApi == other.TradeViaApi && MarketStatus == other.MarketStatus && AllowSimpleOrders == other.AllowSimpleOrders && AllowContingentOrders == other.AllowContingentOrders && AllowTrailingOrders == other.AllowTrailingOrders && AllowGuaranteedOrders == other.AllowGuaranteedOrders && string.Equals(BasisOfExpiry, other.BasisOfExpiry) && string.Equals(BasisOfLastTrading, other.BasisOfLastTrading) && RolloverDate.Equals(other.RolloverDate) && LastTradingDate.Equals(other.LastTradingDate) && IsTwentyFourHours == other.IsTwentyFourHours && Nullable.Equals(MarketOpenTime, other.MarketOpenTime) && Nullable.Equals(MarketCloseTime, other.MarketCloseTime) && GuaranteedCharge == other.GuaranteedCharge && GuaranteedChargeType == other.GuaranteedChargeType && GuaranteedMinDistance == other.GuaranteedMinDistance && GuaranteedMinDistanceType == other.GuaranteedMinDistanceType && ExchangeId == other.ExchangeId && MinMarginRequirement == other.MinMarginRequirement && SettlementType == other.SettlementType && Extensions.ListEquals(UnderlyingBreaks, other.UnderlyingBreaks) && ExpiryDate.Equals(other.ExpiryDate);
		}

		/// <summary>
		/// Differs from EqualsExcludingChildren only by also comparing Price through object.Equals.
		/// No runtime type check is done here, so a derived instance can equal a base instance
		/// through this overload.
		/// </summary>
		public bool Equals(MarketDto other) {
			if (ReferenceEquals(null, other))
				return false;

			if (ReferenceEquals(this, other)) 
				return true;

			return Id == other.Id && string.Equals(Name, other.Name) && MarketType == other.MarketType && LifecycleType == other.LifecycleType && UnderlyingType == other.UnderlyingType && CurrencyId == other.CurrencyId && DecimalPlaces == other.DecimalPlaces && MaxStake == other.MaxStake && MinStake == other.MinStake && OurSizeLong == other.OurSizeLong && OurSizeShort == other.OurSizeShort && OurSizeLongFast == other.OurSizeLongFast && OurSizeShortFast == other.OurSizeShortFast && BetPer == other.BetPer && TradeViaApi == other.TradeViaApi && MarketStatus == other.MarketStatus && AllowSimpleOrders == other.AllowSimpleOrders && AllowContingentOrders == other.AllowContingentOrders && AllowTrailingOrders == other.AllowTrailingOrders && AllowGuaranteedOrders == other.AllowGuaranteedOrders && string.Equals(BasisOfExpiry, other.BasisOfExpiry) && string.Equals(BasisOfLastTrading, other.BasisOfLastTrading) && RolloverDate.Equals(other.RolloverDate) && LastTradingDate.Equals(other.LastTradingDate) && IsTwentyFourHours == other.IsTwentyFourHours && Nullable.Equals(MarketOpenTime, other.MarketOpenTime) && Nullable.Equals(MarketCloseTime, other.MarketCloseTime) && GuaranteedCharge == other.GuaranteedCharge && GuaranteedChargeType == other.GuaranteedChargeType && GuaranteedMinDistance == other.GuaranteedMinDistance && GuaranteedMinDistanceType == other.GuaranteedMinDistanceType && ExchangeId == other.ExchangeId && MinMarginRequirement == other.MinMarginRequirement && SettlementType == other.SettlementType && Extensions.ListEquals(UnderlyingBreaks, other.UnderlyingBreaks) && Equals(Price, other.Price) && ExpiryDate.Equals(other.ExpiryDate);
		}

		/// <summary>
		/// Object-level equality requires the exact same runtime type before it delegates to the
		/// typed Equals, so a subclass instance never equals a MarketDto through this path.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2225: Operator overloads have named alternates", 
			Justification = "Useful for testing")]
		public override bool Equals(object obj) {
			if (ReferenceEquals(null, obj)) 
				return false;
			
			if (ReferenceEquals(this, obj)) 
				return true;
			
			if (obj.GetType() != GetType()) 
				return false;
			
			return Equals((MarketDto) obj);
		}
		
		/// <summary>
		/// Starts from Id and, for each further property, multiplies the running value by 397 and
		/// XORs in that property's hash. The unchecked block lets the multiplication wrap on
		/// overflow instead of throwing. Null strings and a null Price add 0, and an empty nullable
		/// gives 0 through Nullable.GetHashCode.
		/// </summary>
		public override int GetHashCode() {
			unchecked {
				// Worked example: with Id 2 and a null Name, the value is 2 and then 2*397 XOR 0 =
				// 794. If MarketType casts to 0, the next step gives 794*397 = 315218.
				int hashCode = Id;
				hashCode = (hashCode*397) ^ (Name != null ? Name.GetHashCode() : 0);
				hashCode = (hashCode*397) ^ (int) MarketType;
				hashCode = (hashCode*397) ^ (int) LifecycleType;
				hashCode = (hashCode*397) ^ (int) UnderlyingType;
				hashCode = (hashCode*397) ^ CurrencyId;
				hashCode = (hashCode*397) ^ DecimalPlaces;
				hashCode = (hashCode*397) ^ MaxStake.GetHashCode();
				hashCode = (hashCode*397) ^ MinStake.GetHashCode();
				hashCode = (hashCode*397) ^ OurSizeLong.GetHashCode();
				hashCode = (hashCode*397) ^ OurSizeShort.GetHashCode();
				hashCode = (hashCode*397) ^ OurSizeLongFast.GetHashCode();
				hashCode = (hashCode*397) ^ OurSizeShortFast.GetHashCode();
				hashCode = (hashCode*397) ^ BetPer.GetHashCode();
				hashCode = (hashCode*397) ^ TradeViaApi.GetHashCode();
				hashCode = (hashCode*397) ^ (int) MarketStatus;
				hashCode = (hashCode*397) ^ AllowSimpleOrders.GetHashCode();
				hashCode = (hashCode*397) ^ AllowContingentOrders.GetHashCode();
				hashCode = (hashCode*397) ^ AllowTrailingOrders.GetHashCode();
				hashCode = (hashCode*397) ^ AllowGuaranteedOrders.GetHashCode();
				hashCode = (hashCode*397) ^ (BasisOfExpiry != null ? BasisOfExpiry.GetHashCode() : 0);
				hashCode = (hashCode*397) ^ (BasisOfLastTrading != null ? BasisOfLastTrading.GetHashCode() : 0);
				hashCode = (hashCode*397) ^ RolloverDate.GetHashCode();
				hashCode = (hashCode*397) ^ LastTradingDate.GetHashCode();
				hashCode = (hashCode*397) ^ IsTwentyFourHours.GetHashCode();
				hashCode = (hashCode*397) ^ MarketOpenTime.GetHashCode();
				hashCode = (hashCode*397) ^ MarketCloseTime.GetHashCode();
				hashCode = (hashCode*397) ^ GuaranteedCharge.GetHashCode();
				hashCode = (hashCode*397) ^ (int) GuaranteedChargeType;
				hashCode = (hashCode*397) ^ GuaranteedMinDistance.GetHashCode();
				hashCode = (hashCode*397) ^ (int) GuaranteedMinDistanceType;
				hashCode = (hashCode*397) ^ ExchangeId;
				hashCode = (hashCode*397) ^ MinMarginRequirement.GetHashCode();
				hashCode = (hashCode*397) ^ (int) SettlementType;
				// Uses only the list's item count, which lists equal under ListEquals share.
				hashCode = (hashCode*397) ^ (UnderlyingBreaks != null ? UnderlyingBreaks.Count : 0);
				// Price takes part in the hash even though EqualsExcludingChildren ignores it. Two
				// markets that are equal under that method can therefore hash differently.
				hashCode = (hashCode*397) ^ (Price != null ? Price.GetHashCode() : 0);
				hashCode = (hashCode*397) ^ ExpiryDate.GetHashCode();
				return hashCode;
			}
		}
		#pragma warning restore 1591
	}
}
