using System;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
	public class MarketSummaryViewModel
		:
			TextServiceViewModel,
			IMarketTradingMarketStatusEntity,
			IUpdatableViewModel<MarketSummaryDto>,
			IEquatable<MarketSummaryViewModel>
	{
		private MarketTradingState _tradingState;
		public MarketTradingState TradingState
		{
			get { return _tradingState; }
			// Set only through ChangeTradingState. It is not part of the DTO, equality or the
			// hash.
			private set
			{
				// Setting an equal value raises no notifications. The same guard holds for every
				// property below.
				if (value == _tradingState) return;
				_tradingState = value;
				RaisePropertyChanged(() => TradingState);
			}
		}

		public MarketSummaryViewModel(MarketSummaryDto marketSummary, ITextService textService) : base(textService)
		{
			// Price must exist before Update runs, because Update calls Price.Update and the
			// trading state is worked out from Price.State. A null marketSummary throws here.
			Price = new MarketPriceSummaryViewModel(marketSummary.Price);
			Update(marketSummary);
		}

		private void CustomUpdate(MarketSummaryDto update)
		{
			ChangeTradingState();
		}

		private void ChangeTradingState()
		{
			// The current state is passed in as the previous one, and this object supplies the
			// market fields through IMarketTradingMarketStatusEntity.
			var tradingState = MarketTradingStatusCalculator.GetTradingStateChange(this, Price.State, TradingState);
			TradingState = tradingState.NewTradingState;
		}

		/// <summary>
		/// Handlers of the per-field events run while later fields still hold old values, so a
		/// handler for IdChanged may see the old Name.
		/// </summary>
		public virtual void Update(MarketSummaryDto update)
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
			// The price is refreshed before CustomUpdate so the trading state is worked out from
			// the new price state.
			Price.Update(update.Price);
			// Runs last so the calculator sees every field from this update.
			CustomUpdate(update);
		}
		private int _id;
		public int Id
		{
			get { return _id; }
			set
			{
				if (value == _id) return;
				_id = value;
				RaisePropertyChanged(() => Id);
				InvokeIdChanged();
			}
		}
		public event EventHandler IdChanged;
		private void InvokeIdChanged()
		{
			// Copied to a local so a handler removed after the null check is not called through a
			// null reference.
			var handler = IdChanged;
			if (handler != null) handler(this, EventArgs.Empty);
		}


		private string _name;
		public string Name
		{
			get { return _name; }
			set
			{
				if (value == _name) return;
				_name = value;
				RaisePropertyChanged(() => Name);
				InvokeNameChanged();
			}
		}
		public event EventHandler NameChanged;
		private void InvokeNameChanged()
		{
			var handler = NameChanged;
			if (handler != null) handler(this, EventArgs.Empty);
		}


		private int _decimalPlaces;
		public int DecimalPlaces
		{
			get { return _decimalPlaces; }
			set
			{
				if (value == _decimalPlaces) return;
				_decimalPlaces = value;
				RaisePropertyChanged(() => DecimalPlaces);
				InvokeDecimalPlacesChanged();
			}
		}
		public event EventHandler DecimalPlacesChanged;
		private void InvokeDecimalPlacesChanged()
		{
			var handler = DecimalPlacesChanged;
			if (handler != null) handler(this, EventArgs.Empty);
		}


		private decimal _betPer;
		public decimal BetPer
		{
			get { return _betPer; }
			set
			{
				if (value == _betPer) return;
				_betPer = value;
				RaisePropertyChanged(() => BetPer);
				InvokeBetPerChanged();
			}
		}
		public event EventHandler BetPerChanged;
		private void InvokeBetPerChanged()
		{
			var handler = BetPerChanged;
			if (handler != null) handler(this, EventArgs.Empty);
		}


		private bool _tradeViaApi;
		public bool TradeViaApi
		{
			get { return _tradeViaApi; }
			set
			{
				if (value == _tradeViaApi) return;
				_tradeViaApi = value;
				RaisePropertyChanged(() => TradeViaApi);
				InvokeTradeViaApiChanged();
			}
		}
		public event EventHandler TradeViaApiChanged;
		private void InvokeTradeViaApiChanged()
		{
			var handler = TradeViaApiChanged;
			if (handler != null) handler(this, EventArgs.Empty);
		}


		private MarketStatus _marketStatus;
		public MarketStatus MarketStatus
		{
			get { return _marketStatus; }
			set
			{
				if (value == _marketStatus) return;
				_marketStatus = value;
				RaisePropertyChanged(() => MarketStatus);
				InvokeMarketStatusChanged();
			}
		}
		public event EventHandler MarketStatusChanged;
		private void InvokeMarketStatusChanged()
		{
			var handler = MarketStatusChanged;
			if (handler != null) handler(this, EventArgs.Empty);
		}


		private int _exchangeId;
		public int ExchangeId
		{
			get { return _exchangeId; }
			set
			{
				if (value == _exchangeId) return;
				_exchangeId = value;
				RaisePropertyChanged(() => ExchangeId);
				InvokeExchangeIdChanged();
			}
		}
		public event EventHandler ExchangeIdChanged;
		private void InvokeExchangeIdChanged()
		{
			var handler = ExchangeIdChanged;
			if (handler != null) handler(this, EventArgs.Empty);
		}


		private ProductType _marketType;
		public ProductType MarketType
		{
			get { return _marketType; }
			set
			{
				if (value == _marketType) return;
				_marketType = value;
				RaisePropertyChanged(() => MarketType);
				InvokeMarketTypeChanged();
			}
		}
		public event EventHandler MarketTypeChanged;
		private void InvokeMarketTypeChanged()
		{
			var handler = MarketTypeChanged;
			if (handler != null) handler(this, EventArgs.Empty);
		}


		private SettlementType _settlementType;
		public SettlementType SettlementType
		{
			get { return _settlementType; }
			set
			{
				if (value == _settlementType) return;
				_settlementType = value;
				RaisePropertyChanged(() => SettlementType);
				InvokeSettlementTypeChanged();
			}
		}
		public event EventHandler SettlementTypeChanged;
		private void InvokeSettlementTypeChanged()
		{
			var handler = SettlementTypeChanged;
			if (handler != null) handler(this, EventArgs.Empty);
		}


		private MarketPriceSummaryViewModel _price;
		public MarketPriceSummaryViewModel Price
		{
			get { return _price; }
			set
			{
				if (Equals(value, _price)) return;
				_price = value;
				RaisePropertyChanged(() => Price);
				InvokePriceChanged();
			}
		}
		public event EventHandler PriceChanged;
		private void InvokePriceChanged()
		{
			var handler = PriceChanged;
			if (handler != null) handler(this, EventArgs.Empty);
		}

		public MarketSummaryDto ToDto()
		{
			return new MarketSummaryDto(Id, Name, DecimalPlaces, BetPer, TradeViaApi, MarketStatus, ExchangeId, MarketType, SettlementType, Price.ToDto());
		}

		/// <summary>
		/// Equality compares the current, mutable field values. Because Update changes them, it
		/// also changes the hash code. An instance used as a dictionary key or set member can be
		/// lost after an update.
		/// </summary>
		public bool Equals(MarketSummaryViewModel other)
		{
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;
			return Id == other.Id && string.Equals(Name, other.Name) && DecimalPlaces == other.DecimalPlaces && BetPer == other.BetPer && TradeViaApi == other.TradeViaApi && MarketStatus == other.MarketStatus && ExchangeId == other.ExchangeId && MarketType == other.MarketType && SettlementType == other.SettlementType && Equals(Price, other.Price);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// An exact type match is required, so a derived instance never equals a base instance
			// with the same fields.
			if (obj.GetType() != GetType()) return false;
			return Equals((MarketSummaryViewModel)obj);
		}

		public override int GetHashCode()
		{
			// The multiply may overflow. Unchecked makes it wrap rather than throw when checked
			// arithmetic is on.
			unchecked
			{
				int hashCode = Id;
				// A null Name adds 0, matching string.Equals treating two nulls as equal.
				hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ DecimalPlaces;
				hashCode = (hashCode * 397) ^ BetPer.GetHashCode();
				hashCode = (hashCode * 397) ^ TradeViaApi.GetHashCode();
				hashCode = (hashCode * 397) ^ (int)MarketStatus;
				hashCode = (hashCode * 397) ^ ExchangeId;
				hashCode = (hashCode * 397) ^ (int)MarketType;
				hashCode = (hashCode * 397) ^ (int)SettlementType;
				hashCode = (hashCode * 397) ^ (Price != null ? Price.GetHashCode() : 0);
				return hashCode;
			}
		}
	}
}
