using System;
using System.Collections.ObjectModel;
using System.Linq;
using Swan.CodeGeneration.Bcl;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.Prices;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
	public partial class MarketViewModel
    {
		private int _id;
		private string _name;
		private ProductType _marketType;
		private LifecycleType _lifecycleType;
		private UnderlyingType _underlyingType;
		private int _currencyId;
		private int _decimalPlaces;
		private decimal _maxStake;
		private decimal _minStake;
		private decimal _ourSizeLong;
		private decimal _ourSizeShort;
		private decimal _ourSizeLongFast;
		private decimal _ourSizeShortFast;
		private decimal _betPer;
		private bool _tradeViaApi;
		private MarketStatus _marketStatus;
		private bool _allowSimpleOrders;
		private bool _allowContingentOrders;
		private bool _allowTrailingOrders;
		private bool _allowGuaranteedOrders;
		private string _basisOfExpiry;
		private string _basisOfLastTrading;
		private DateTime? _rolloverDate;
		private DateTime? _lastTradingDate;
		private bool _isTwentyFourHours;
		private TimeSpan? _marketOpenTime;
		private TimeSpan? _marketCloseTime;
		private decimal _guaranteedCharge;
		private DistanceType _guaranteedChargeType;
		private decimal _guaranteedMinDistance;
		private DistanceType _guaranteedMinDistanceType;
		private int _exchangeId;
		private decimal _minMarginRequirement;
		private SettlementType _settlementType;
		private ObservableCollection<UnderlyingBreakDto> _underlyingBreaks;
		private MarketPriceViewModel _price;
		private DateTime? _expiryDate;

		/// <summary>
		/// This applies a full snapshot. Every setter ignores equal values, so only fields that
		/// really differ raise PropertyChanged and their own change event. Price must already
		/// exist, because it is updated in place below.
		/// </summary>
		public virtual void Update(MarketDto update)
		{
			// Each setter raises its events at once. A handler for an early field such as Id still
			// sees later fields holding their old values until Update finishes.
			Id = update.Id;
			Name = update.Name;
			MarketType = update.MarketType;
			LifecycleType = update.LifecycleType;
			UnderlyingType = update.UnderlyingType;
			CurrencyId = update.CurrencyId;
			DecimalPlaces = update.DecimalPlaces;
			MaxStake = update.MaxStake;
			MinStake = update.MinStake;
			OurSizeLong = update.OurSizeLong;
			OurSizeShort = update.OurSizeShort;
			OurSizeLongFast = update.OurSizeLongFast;
			OurSizeShortFast = update.OurSizeShortFast;
			BetPer = update.BetPer;
			TradeViaApi = update.TradeViaApi;
			// MarketStatusChanged is raised before CustomUpdate, so its handlers still read the
			// TradingState of the previous update.
			MarketStatus = update.MarketStatus;
			AllowSimpleOrders = update.AllowSimpleOrders;
			AllowContingentOrders = update.AllowContingentOrders;
			AllowTrailingOrders = update.AllowTrailingOrders;
			AllowGuaranteedOrders = update.AllowGuaranteedOrders;
			BasisOfExpiry = update.BasisOfExpiry;
			BasisOfLastTrading = update.BasisOfLastTrading;
			RolloverDate = update.RolloverDate;
			LastTradingDate = update.LastTradingDate;
			IsTwentyFourHours = update.IsTwentyFourHours;
			MarketOpenTime = update.MarketOpenTime;
			MarketCloseTime = update.MarketCloseTime;
			GuaranteedCharge = update.GuaranteedCharge;
			GuaranteedChargeType = update.GuaranteedChargeType;
			GuaranteedMinDistance = update.GuaranteedMinDistance;
			GuaranteedMinDistanceType = update.GuaranteedMinDistanceType;
			ExchangeId = update.ExchangeId;
			MinMarginRequirement = update.MinMarginRequirement;
			SettlementType = update.SettlementType;
			// A new collection is built for each non-null list. The setter compares references, so
			// it treats every such update as a change and UnderlyingBreaksChanged fires each time.
			// The view model never holds the DTO's own list.
			UnderlyingBreaks = update.UnderlyingBreaks == null ? null : new ObservableCollection<UnderlyingBreakDto>(update.UnderlyingBreaks);
			// The existing price view model is updated in place rather than replaced, so the
			// PriceOnStateChanged subscription stays attached.
			Price.Update(update.Price);
			ExpiryDate = update.ExpiryDate;
			// This must run last. It recomputes TradingState and the calculated flags from the
			// fields and the price set above.
			CustomUpdate(update);
		}

		public int Id
		{
			get { return _id; }
			set
			{
				// A fresh instance holds default values. An update carrying 0, false, null or the
				// zero enum value therefore raises nothing for that field.
				if(value == _id)
					return;

				_id = value;
				// PropertyChanged is raised before IdChanged. Every property in this file keeps
				// that order.
				RaisePropertyChanged(() => Id);
				// A handler that throws here stops Update part way. The fields after Id keep their
				// old values and CustomUpdate does not run.
				InvokeIdChanged();
			}
		}

		public event EventHandler IdChanged;
		private void InvokeIdChanged()
		{
			// The delegate is copied so the check and the call use the same handler list even if
			// another thread unsubscribes in between. The same pattern repeats for every event
			// below.
			EventHandler handler = IdChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public string Name
		{
			get { return _name; }
			set
			{
				// String equality compares by value, so an equal string from a new update raises
				// nothing. Null and empty are treated as different.
				if(value == _name)
					return;

				_name = value;
				RaisePropertyChanged(() => Name);
				InvokeNameChanged();
			}
		}

		public event EventHandler NameChanged;
		private void InvokeNameChanged()
		{
			EventHandler handler = NameChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public ProductType MarketType
		{
			get { return _marketType; }
			set
			{
				// Enums compare by their underlying value, and an undefined value is stored as
				// given.
				if(value == _marketType)
					return;

				_marketType = value;
				RaisePropertyChanged(() => MarketType);
				InvokeMarketTypeChanged();
			}
		}

		public event EventHandler MarketTypeChanged;
		private void InvokeMarketTypeChanged()
		{
			EventHandler handler = MarketTypeChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public LifecycleType LifecycleType
		{
			get { return _lifecycleType; }
			set
			{
				if(value == _lifecycleType)
					return;

				_lifecycleType = value;
				RaisePropertyChanged(() => LifecycleType);
				InvokeLifecycleTypeChanged();
			}
		}

		public event EventHandler LifecycleTypeChanged;
		private void InvokeLifecycleTypeChanged()
		{
			EventHandler handler = LifecycleTypeChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public UnderlyingType UnderlyingType
		{
			get { return _underlyingType; }
			set
			{
				if(value == _underlyingType)
					return;

				_underlyingType = value;
				RaisePropertyChanged(() => UnderlyingType);
				InvokeUnderlyingTypeChanged();
			}
		}

		public event EventHandler UnderlyingTypeChanged;
		private void InvokeUnderlyingTypeChanged()
		{
			EventHandler handler = UnderlyingTypeChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public int CurrencyId
		{
			get { return _currencyId; }
			set
			{
				if(value == _currencyId)
					return;

				_currencyId = value;
				RaisePropertyChanged(() => CurrencyId);
				InvokeCurrencyIdChanged();
			}
		}

		public event EventHandler CurrencyIdChanged;
		private void InvokeCurrencyIdChanged()
		{
			EventHandler handler = CurrencyIdChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public int DecimalPlaces
		{
			get { return _decimalPlaces; }
			set
			{
				if(value == _decimalPlaces)
					return;

				_decimalPlaces = value;
				RaisePropertyChanged(() => DecimalPlaces);
				InvokeDecimalPlacesChanged();
			}
		}

		public event EventHandler DecimalPlacesChanged;
		private void InvokeDecimalPlacesChanged()
		{
			EventHandler handler = DecimalPlacesChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public decimal MaxStake
		{
			get { return _maxStake; }
			set
			{
				// Decimal equality ignores scale, so 1.00 replacing 1.0 raises no change and the
				// old scale is kept.
				if(value == _maxStake)
					return;

				_maxStake = value;
				RaisePropertyChanged(() => MaxStake);
				InvokeMaxStakeChanged();
			}
		}

		public event EventHandler MaxStakeChanged;
		private void InvokeMaxStakeChanged()
		{
			EventHandler handler = MaxStakeChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public decimal MinStake
		{
			get { return _minStake; }
			set
			{
				if(value == _minStake)
					return;

				_minStake = value;
				RaisePropertyChanged(() => MinStake);
				InvokeMinStakeChanged();
			}
		}

		public event EventHandler MinStakeChanged;
		private void InvokeMinStakeChanged()
		{
			EventHandler handler = MinStakeChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public decimal OurSizeLong
		{
			get { return _ourSizeLong; }
			set
			{
				if(value == _ourSizeLong)
					return;

				_ourSizeLong = value;
				RaisePropertyChanged(() => OurSizeLong);
				InvokeOurSizeLongChanged();
			}
		}

		public event EventHandler OurSizeLongChanged;
		private void InvokeOurSizeLongChanged()
		{
			EventHandler handler = OurSizeLongChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public decimal OurSizeShort
		{
			get { return _ourSizeShort; }
			set
			{
				if(value == _ourSizeShort)
					return;

				_ourSizeShort = value;
				RaisePropertyChanged(() => OurSizeShort);
				InvokeOurSizeShortChanged();
			}
		}

		public event EventHandler OurSizeShortChanged;
		private void InvokeOurSizeShortChanged()
		{
			EventHandler handler = OurSizeShortChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public decimal OurSizeLongFast
		{
			get { return _ourSizeLongFast; }
			set
			{
				if(value == _ourSizeLongFast)
					return;

				_ourSizeLongFast = value;
				RaisePropertyChanged(() => OurSizeLongFast);
				InvokeOurSizeLongFastChanged();
			}
		}

		public event EventHandler OurSizeLongFastChanged;
		private void InvokeOurSizeLongFastChanged()
		{
			EventHandler handler = OurSizeLongFastChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public decimal OurSizeShortFast
		{
			get { return _ourSizeShortFast; }
			set
			{
				if(value == _ourSizeShortFast)
					return;

				_ourSizeShortFast = value;
				RaisePropertyChanged(() => OurSizeShortFast);
				InvokeOurSizeShortFastChanged();
			}
		}

		public event EventHandler OurSizeShortFastChanged;
		private void InvokeOurSizeShortFastChanged()
		{
			EventHandler handler = OurSizeShortFastChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public decimal BetPer
		{
			get { return _betPer; }
			set
			{
				if(value == _betPer)
					return;

				_betPer = value;
				RaisePropertyChanged(() => BetPer);
				InvokeBetPerChanged();
			}
		}

		public event EventHandler BetPerChanged;
		private void InvokeBetPerChanged()
		{
			EventHandler handler = BetPerChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public bool TradeViaApi
		{
			get { return _tradeViaApi; }
			set
			{
				if(value == _tradeViaApi)
					return;

				_tradeViaApi = value;
				RaisePropertyChanged(() => TradeViaApi);
				InvokeTradeViaApiChanged();
			}
		}

		public event EventHandler TradeViaApiChanged;
		private void InvokeTradeViaApiChanged()
		{
			EventHandler handler = TradeViaApiChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public MarketStatus MarketStatus
		{
			get { return _marketStatus; }
			set
			{
				if(value == _marketStatus)
					return;

				_marketStatus = value;
				RaisePropertyChanged(() => MarketStatus);
				InvokeMarketStatusChanged();
			}
		}

		public event EventHandler MarketStatusChanged;
		private void InvokeMarketStatusChanged()
		{
			EventHandler handler = MarketStatusChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public bool AllowSimpleOrders
		{
			get { return _allowSimpleOrders; }
			set
			{
				if(value == _allowSimpleOrders)
					return;

				_allowSimpleOrders = value;
				RaisePropertyChanged(() => AllowSimpleOrders);
				InvokeAllowSimpleOrdersChanged();
			}
		}

		public event EventHandler AllowSimpleOrdersChanged;
		private void InvokeAllowSimpleOrdersChanged()
		{
			EventHandler handler = AllowSimpleOrdersChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public bool AllowContingentOrders
		{
			get { return _allowContingentOrders; }
			set
			{
				if(value == _allowContingentOrders)
					return;

				_allowContingentOrders = value;
				RaisePropertyChanged(() => AllowContingentOrders);
				InvokeAllowContingentOrdersChanged();
			}
		}

		public event EventHandler AllowContingentOrdersChanged;
		private void InvokeAllowContingentOrdersChanged()
		{
			EventHandler handler = AllowContingentOrdersChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public bool AllowTrailingOrders
		{
			get { return _allowTrailingOrders; }
			set
			{
				if(value == _allowTrailingOrders)
					return;

				_allowTrailingOrders = value;
				RaisePropertyChanged(() => AllowTrailingOrders);
				InvokeAllowTrailingOrdersChanged();
			}
		}

		public event EventHandler AllowTrailingOrdersChanged;
		private void InvokeAllowTrailingOrdersChanged()
		{
			EventHandler handler = AllowTrailingOrdersChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public bool AllowGuaranteedOrders
		{
			get { return _allowGuaranteedOrders; }
			set
			{
				if(value == _allowGuaranteedOrders)
					return;

				_allowGuaranteedOrders = value;
				RaisePropertyChanged(() => AllowGuaranteedOrders);
				InvokeAllowGuaranteedOrdersChanged();
			}
		}

		public event EventHandler AllowGuaranteedOrdersChanged;
		private void InvokeAllowGuaranteedOrdersChanged()
		{
			EventHandler handler = AllowGuaranteedOrdersChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public string BasisOfExpiry
		{
			get { return _basisOfExpiry; }
			set
			{
				if(value == _basisOfExpiry)
					return;

				_basisOfExpiry = value;
				RaisePropertyChanged(() => BasisOfExpiry);
				InvokeBasisOfExpiryChanged();
			}
		}

		public event EventHandler BasisOfExpiryChanged;
		private void InvokeBasisOfExpiryChanged()
		{
			EventHandler handler = BasisOfExpiryChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public string BasisOfLastTrading
		{
			get { return _basisOfLastTrading; }
			set
			{
				if(value == _basisOfLastTrading)
					return;

				_basisOfLastTrading = value;
				RaisePropertyChanged(() => BasisOfLastTrading);
				InvokeBasisOfLastTradingChanged();
			}
		}

		public event EventHandler BasisOfLastTradingChanged;
		private void InvokeBasisOfLastTradingChanged()
		{
			EventHandler handler = BasisOfLastTradingChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public DateTime? RolloverDate
		{
			get { return _rolloverDate; }
			set
			{
				// Null equals null, and a value never equals null. DateTime equality compares
				// ticks only, so a change of Kind alone raises nothing.
				if(value == _rolloverDate)
					return;

				// Because equality ignores Kind, the stored value keeps its earlier Kind when only
				// Kind differs.
				_rolloverDate = value;
				RaisePropertyChanged(() => RolloverDate);
				InvokeRolloverDateChanged();
			}
		}

		public event EventHandler RolloverDateChanged;
		private void InvokeRolloverDateChanged()
		{
			EventHandler handler = RolloverDateChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public DateTime? LastTradingDate
		{
			get { return _lastTradingDate; }
			set
			{
				if(value == _lastTradingDate)
					return;

				_lastTradingDate = value;
				RaisePropertyChanged(() => LastTradingDate);
				InvokeLastTradingDateChanged();
			}
		}

		public event EventHandler LastTradingDateChanged;
		private void InvokeLastTradingDateChanged()
		{
			EventHandler handler = LastTradingDateChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public bool IsTwentyFourHours
		{
			get { return _isTwentyFourHours; }
			set
			{
				if(value == _isTwentyFourHours)
					return;

				_isTwentyFourHours = value;
				RaisePropertyChanged(() => IsTwentyFourHours);
				InvokeIsTwentyFourHoursChanged();
			}
		}

		public event EventHandler IsTwentyFourHoursChanged;
		private void InvokeIsTwentyFourHoursChanged()
		{
			EventHandler handler = IsTwentyFourHoursChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public TimeSpan? MarketOpenTime
		{
			get { return _marketOpenTime; }
			set
			{
				// Null equals null, and two set values are equal only when their ticks match.
				if(value == _marketOpenTime)
					return;

				_marketOpenTime = value;
				RaisePropertyChanged(() => MarketOpenTime);
				InvokeMarketOpenTimeChanged();
			}
		}

		public event EventHandler MarketOpenTimeChanged;
		private void InvokeMarketOpenTimeChanged()
		{
			EventHandler handler = MarketOpenTimeChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public TimeSpan? MarketCloseTime
		{
			get { return _marketCloseTime; }
			set
			{
				if(value == _marketCloseTime)
					return;

				_marketCloseTime = value;
				RaisePropertyChanged(() => MarketCloseTime);
				InvokeMarketCloseTimeChanged();
			}
		}

		public event EventHandler MarketCloseTimeChanged;
		private void InvokeMarketCloseTimeChanged()
		{
			EventHandler handler = MarketCloseTimeChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public decimal GuaranteedCharge
		{
			get { return _guaranteedCharge; }
			set
			{
				if(value == _guaranteedCharge)
					return;

				_guaranteedCharge = value;
				RaisePropertyChanged(() => GuaranteedCharge);
				InvokeGuaranteedChargeChanged();
			}
		}

		public event EventHandler GuaranteedChargeChanged;
		private void InvokeGuaranteedChargeChanged()
		{
			EventHandler handler = GuaranteedChargeChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public DistanceType GuaranteedChargeType
		{
			get { return _guaranteedChargeType; }
			set
			{
				if(value == _guaranteedChargeType)
					return;

				_guaranteedChargeType = value;
				RaisePropertyChanged(() => GuaranteedChargeType);
				InvokeGuaranteedChargeTypeChanged();
			}
		}

		public event EventHandler GuaranteedChargeTypeChanged;
		private void InvokeGuaranteedChargeTypeChanged()
		{
			EventHandler handler = GuaranteedChargeTypeChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public decimal GuaranteedMinDistance
		{
			get { return _guaranteedMinDistance; }
			set
			{
				if(value == _guaranteedMinDistance)
					return;

				_guaranteedMinDistance = value;
				RaisePropertyChanged(() => GuaranteedMinDistance);
				InvokeGuaranteedMinDistanceChanged();
			}
		}

		public event EventHandler GuaranteedMinDistanceChanged;
		private void InvokeGuaranteedMinDistanceChanged()
		{
			EventHandler handler = GuaranteedMinDistanceChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public DistanceType GuaranteedMinDistanceType
		{
			get { return _guaranteedMinDistanceType; }
			set
			{
				if(value == _guaranteedMinDistanceType)
					return;

				_guaranteedMinDistanceType = value;
				RaisePropertyChanged(() => GuaranteedMinDistanceType);
				InvokeGuaranteedMinDistanceTypeChanged();
			}
		}

		public event EventHandler GuaranteedMinDistanceTypeChanged;
		private void InvokeGuaranteedMinDistanceTypeChanged()
		{
			EventHandler handler = GuaranteedMinDistanceTypeChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public int ExchangeId
		{
			get { return _exchangeId; }
			set
			{
				if(value == _exchangeId)
					return;

				_exchangeId = value;
				RaisePropertyChanged(() => ExchangeId);
				InvokeExchangeIdChanged();
			}
		}

		public event EventHandler ExchangeIdChanged;
		private void InvokeExchangeIdChanged()
		{
			EventHandler handler = ExchangeIdChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public decimal MinMarginRequirement
		{
			get { return _minMarginRequirement; }
			set
			{
				if(value == _minMarginRequirement)
					return;

				_minMarginRequirement = value;
				RaisePropertyChanged(() => MinMarginRequirement);
				InvokeMinMarginRequirementChanged();
			}
		}

		public event EventHandler MinMarginRequirementChanged;
		private void InvokeMinMarginRequirementChanged()
		{
			EventHandler handler = MinMarginRequirementChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public SettlementType SettlementType
		{
			get { return _settlementType; }
			set
			{
				if(value == _settlementType)
					return;

				_settlementType = value;
				RaisePropertyChanged(() => SettlementType);
				InvokeSettlementTypeChanged();
			}
		}

		public event EventHandler SettlementTypeChanged;
		private void InvokeSettlementTypeChanged()
		{
			EventHandler handler = SettlementTypeChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public ObservableCollection<UnderlyingBreakDto> UnderlyingBreaks
		{
			get { return _underlyingBreaks; }
			set
			{
				// This is a reference comparison. The same instance with changed contents raises
				// nothing.
				if(value == _underlyingBreaks)
					return;

				// Replacing a list with null counts as a change and raises both events.
				_underlyingBreaks = value;
				RaisePropertyChanged(() => UnderlyingBreaks);
				InvokeUnderlyingBreaksChanged();
			}
		}

		public event EventHandler UnderlyingBreaksChanged;
		private void InvokeUnderlyingBreaksChanged()
		{
			EventHandler handler = UnderlyingBreaksChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public MarketPriceViewModel Price
		{
			get { return _price; }
			set
			{
				// object.Equals handles null on either side and otherwise defers to the price view
				// model's Equals. An equal but distinct price is therefore not swapped in, and the
				// current one keeps its subscription.
				if(object.Equals(value, _price))
					return;

				// The old price is kept so OnPriceChanged can detach from it. It is null on the
				// first set.
				var oldValue = _price;
				var newValue = value;
				// The field is assigned before any notification, so handlers reading Price already
				// see the new value. OnPriceChanged then moves the state subscription to it.
				_price = newValue;
				RaisePropertyChanged(() => Price);
				// The subscription moves before PriceChanged, so PriceChanged handlers already
				// find it on the new price.
				OnPriceChanged(oldValue, newValue);
				InvokePriceChanged();
			}
		}

		public event EventHandler PriceChanged;
		private void InvokePriceChanged()
		{
			EventHandler handler = PriceChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public DateTime? ExpiryDate
		{
			get { return _expiryDate; }
			set
			{
				if(value == _expiryDate)
					return;

				_expiryDate = value;
				RaisePropertyChanged(() => ExpiryDate);
				InvokeExpiryDateChanged();
			}
		}

		public event EventHandler ExpiryDateChanged;
		private void InvokeExpiryDateChanged()
		{
			EventHandler handler = ExpiryDateChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// The arguments are positional and must follow the MarketDto constructor's parameter
		/// order. Several neighbours share a type, such as the four OurSize decimals, so a swap
		/// would still compile. The breaks are copied into a new list so the DTO does not share the
		/// observable collection. Price must be non-null.
		/// </summary>
		public MarketDto ToDto() {
			var dto = new MarketDto(
			Id,
			Name,
			MarketType,
			LifecycleType,
			UnderlyingType,
			CurrencyId,
			DecimalPlaces,
			MaxStake,
			MinStake,
			OurSizeLong,
			OurSizeShort,
			OurSizeLongFast,
			OurSizeShortFast,
			BetPer,
			TradeViaApi,
			MarketStatus,
			AllowSimpleOrders,
			AllowContingentOrders,
			AllowTrailingOrders,
			AllowGuaranteedOrders,
			BasisOfExpiry,
			BasisOfLastTrading,
			RolloverDate,
			LastTradingDate,
			IsTwentyFourHours,
			MarketOpenTime,
			MarketCloseTime,
			GuaranteedCharge,
			GuaranteedChargeType,
			GuaranteedMinDistance,
			GuaranteedMinDistanceType,
			ExchangeId,
			MinMarginRequirement,
			SettlementType,
			UnderlyingBreaks == null ? null : UnderlyingBreaks.ToList(),
			Price.ToDto(),
			ExpiryDate
			);
			return dto;
		}

		/// <summary>
		/// Only the market fields take part. Closed, Expired, TradingState,
		/// AvailableTradingCurrencies and IsCurrencySelectionEnabled are ignored. The breaks are
		/// compared with ListEquals and the price through object.Equals. All of these values are
		/// mutable, so the result can change after Update.
		/// </summary>
		public bool Equals(MarketViewModel other)
		{
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;
			// string.Equals compares ordinally and treats two nulls as equal. The dates and times
			// compare as in their setters, so Kind is ignored.
			return
			Id == other.Id &&
			string.Equals(Name, other.Name) &&
			MarketType == other.MarketType &&
			LifecycleType == other.LifecycleType &&
			UnderlyingType == other.UnderlyingType &&
			CurrencyId == other.CurrencyId &&
			DecimalPlaces == other.DecimalPlaces &&
			MaxStake == other.MaxStake &&
			MinStake == other.MinStake &&
			OurSizeLong == other.OurSizeLong &&
			OurSizeShort == other.OurSizeShort &&
			OurSizeLongFast == other.OurSizeLongFast &&
			OurSizeShortFast == other.OurSizeShortFast &&
			BetPer == other.BetPer &&
			TradeViaApi == other.TradeViaApi &&
			MarketStatus == other.MarketStatus &&
			AllowSimpleOrders == other.AllowSimpleOrders &&
			AllowContingentOrders == other.AllowContingentOrders &&
			AllowTrailingOrders == other.AllowTrailingOrders &&
			AllowGuaranteedOrders == other.AllowGuaranteedOrders &&
			string.Equals(BasisOfExpiry, other.BasisOfExpiry) &&
			string.Equals(BasisOfLastTrading, other.BasisOfLastTrading) &&
			RolloverDate == other.RolloverDate &&
			LastTradingDate == other.LastTradingDate &&
			IsTwentyFourHours == other.IsTwentyFourHours &&
			MarketOpenTime == other.MarketOpenTime &&
			MarketCloseTime == other.MarketCloseTime &&
			GuaranteedCharge == other.GuaranteedCharge &&
			GuaranteedChargeType == other.GuaranteedChargeType &&
			GuaranteedMinDistance == other.GuaranteedMinDistance &&
			GuaranteedMinDistanceType == other.GuaranteedMinDistanceType &&
			ExchangeId == other.ExchangeId &&
			MinMarginRequirement == other.MinMarginRequirement &&
			SettlementType == other.SettlementType &&
			UnderlyingBreaks.ListEquals(other.UnderlyingBreaks) &&
			object.Equals(Price, other.Price) &&
			ExpiryDate == other.ExpiryDate;
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// The exact type is checked, so a derived instance never equals a base one even when
			// every field matches.
			if (obj.GetType() != this.GetType()) return false;
			// The exact type has been checked, so this cast cannot fail.
			return Equals((MarketViewModel)obj);
		}

		public override int GetHashCode()
		{
			// Unchecked lets the repeated multiplication wrap on overflow instead of throwing in a
			// checked build. Field order changes the result. Id 1 followed by a null Name gives 1
			// * 397 ^ 0 = 397.
			unchecked
			{
				// The hash depends on every mutable field, so it changes whenever Update alters
				// one. An instance must not be updated while it serves as a key in a hash-based
				// collection.
				var hashCode = Id;
				// String hash codes are not guaranteed stable across processes, so this hash must
				// not be persisted.
				hashCode = (hashCode*397) ^ (Name != null ? Name.GetHashCode() : 0);
				// The enum is cast to int, so its underlying numeric value is what enters the
				// hash.
				hashCode = (hashCode*397) ^ (int) MarketType;
				// Continuing the example, a MarketType whose value is 2 gives 397 * 397 ^ 2 =
				// 157609 ^ 2 = 157611.
				hashCode = (hashCode*397) ^ (int) LifecycleType;
				hashCode = (hashCode*397) ^ (int) UnderlyingType;
				hashCode = (hashCode*397) ^ CurrencyId;
				hashCode = (hashCode*397) ^ DecimalPlaces;
				// Decimal hashing agrees with decimal equality, so 1.0 and 1.00 hash alike, just
				// as they compare equal.
				hashCode = (hashCode*397) ^ MaxStake.GetHashCode();
				hashCode = (hashCode*397) ^ MinStake.GetHashCode();
				hashCode = (hashCode*397) ^ OurSizeLong.GetHashCode();
				hashCode = (hashCode*397) ^ OurSizeShort.GetHashCode();
				hashCode = (hashCode*397) ^ OurSizeLongFast.GetHashCode();
				hashCode = (hashCode*397) ^ OurSizeShortFast.GetHashCode();
				hashCode = (hashCode*397) ^ BetPer.GetHashCode();
				// A bool hashes to 1 for true and 0 for false.
				hashCode = (hashCode*397) ^ TradeViaApi.GetHashCode();
				hashCode = (hashCode*397) ^ (int) MarketStatus;
				hashCode = (hashCode*397) ^ AllowSimpleOrders.GetHashCode();
				hashCode = (hashCode*397) ^ AllowContingentOrders.GetHashCode();
				hashCode = (hashCode*397) ^ AllowTrailingOrders.GetHashCode();
				hashCode = (hashCode*397) ^ AllowGuaranteedOrders.GetHashCode();
				hashCode = (hashCode*397) ^ (BasisOfExpiry != null ? BasisOfExpiry.GetHashCode() : 0);
				hashCode = (hashCode*397) ^ (BasisOfLastTrading != null ? BasisOfLastTrading.GetHashCode() : 0);
				// A null nullable hashes to 0, the same as a null string above.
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
				// Only the count of breaks enters the hash. Break lists of the same length but
				// different contents hash alike.
				hashCode = (hashCode*397) ^ (UnderlyingBreaks != null ? UnderlyingBreaks.Count : 0);
				// A null price contributes 0.
				hashCode = (hashCode*397) ^ (Price != null ? Price.GetHashCode() : 0);
				// The hash uses the same fields as Equals and leaves out the ones Equals ignores,
				// so equal instances hash alike.
				hashCode = (hashCode*397) ^ ExpiryDate.GetHashCode();
				return hashCode;
			}
		}
	}
}
