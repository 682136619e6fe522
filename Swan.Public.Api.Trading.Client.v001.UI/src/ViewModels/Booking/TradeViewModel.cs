using System;
using Swan.Public.Api.Trading.Client.v001.Trades;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    /// <summary>
    /// Bindable view of one open trade. Built from a trade model it follows the trade's changes
    /// until OnStop and relays its closure until Dispose.
    /// </summary>
    public class TradeViewModel : TextServiceViewModel, IUpdatableViewModel<TradeDto>, IDisposable
    {
        private readonly ITradeModel _tradeModel;
        private InstructionIdentifierDto _instructionIdentifier;
        private string _marketName;
        private decimal _quantity;
        private decimal _bookingPrice;
        private decimal _openPnl;
        private TradeStatus _status;

        public CashAmountViewModel Stake { get; private set; }

        /// <summary>
        /// Built from a DTO, nothing follows updates, and OnStop and Dispose do nothing.
        /// </summary>
        public TradeViewModel(TradeDto trade, CurrencyDto currency, ITextService textService) : base(textService)
        {
            Setup(trade, currency);
        }

        public TradeViewModel(ITradeModel tradeModel, CurrencyDto currency, ITextService textService) : base(textService)
        {
            _tradeModel = tradeModel;
            // The model's events are hooked before Setup has run.
            _tradeModel.TradeChanged += TradeModelOnTradeChanged;
            _tradeModel.TradeClosed += TradeModelOnTradeClosed;

            // The model's trade must be a TradeDto. Otherwise the cast throws
            // InvalidCastException.
            Setup((TradeDto) _tradeModel.Trade, currency);
        }

        private void Setup(TradeDto trade, CurrencyDto currency)
        {
            // Stake takes the quantity at construction only, because Update never touches Stake.
            Stake = new CashAmountViewModel(TextService, currency, trade.Quantity);
            Update(trade);
        }

        public virtual void Update(TradeDto update)
        {
            InstructionIdentifier = update.InstructionIdentifier;
            MarketName = update.MarketName;
            Quantity = update.Quantity;
            BookingPrice = update.BookingPrice;
            OpenPnl = update.OpenPnl;
            // Status is set last, so StatusChanged handlers already see the other fields of this
            // update.
            Status = update.Status;
        }

        public InstructionIdentifierDto InstructionIdentifier
        {
            get { return _instructionIdentifier; }
            set
            {
                // object.Equals handles null on either side, so a null identifier only raises when
                // it differs from the stored one.
                if (Equals(value, _instructionIdentifier)) return;
                _instructionIdentifier = value;
                RaisePropertyChanged(() => InstructionIdentifier);
            }
        }

        public string MarketName
        {
            get { return _marketName; }
            set
            {
                if (value == _marketName) return;
                _marketName = value;
                RaisePropertyChanged(() => MarketName);
            }
        }

        /// <summary>
        /// Signed: positive for a buy, negative for a sell.
        /// </summary>
        public decimal Quantity
        {
            get { return _quantity; }
            set
            {
                if (value == _quantity) return;
                _quantity = value;
                RaisePropertyChanged(() => Quantity);
            }
        }

        public decimal BookingPrice
        {
            get { return _bookingPrice; }
            set
            {
                if (value == _bookingPrice) return;
                _bookingPrice = value;
                RaisePropertyChanged(() => BookingPrice);
            }
        }

        public decimal OpenPnl
        {
            get { return _openPnl; }
            set
            {
                if (value == _openPnl) return;
                _openPnl = value;
                RaisePropertyChanged(() => OpenPnl);
            }
        }

        public TradeStatus Status
        {
            get { return _status; }
            set
            {
                if (value == _status) return;
                _status = value;
                RaisePropertyChanged(() => Status);
                // StatusChanged follows PropertyChanged for Status.
                InvokeStatusChanged();
            }
        }

        public event EventHandler StatusChanged;

        private void InvokeStatusChanged()
        {
            EventHandler handler = StatusChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public event EventHandler<TradeClosedEventArgs> TradeClosed;

        private void TradeModelOnTradeChanged(object sender, TradeChangedEventArgs tradeChangedEventArgs)
        {
            Update(tradeChangedEventArgs.Trade);
        }

        /// <summary>
        /// The final snapshot is applied before TradeClosed is raised.
        /// </summary>
        private void TradeModelOnTradeClosed(object sender, TradeClosedEventArgs tradeClosedEventArgs)
        {
            Update(tradeClosedEventArgs.Trade);

            EventHandler<TradeClosedEventArgs> handler = TradeClosed;
            if (handler != null) handler(this, tradeClosedEventArgs);
        }

        /// <summary>
        /// Stops trade-change updates only; closure is still relayed until Dispose.
        /// </summary>
        public void OnStop()
        {
            // _tradeModel is null when built from a DTO.
            if (_tradeModel != null)
                _tradeModel.TradeChanged -= TradeModelOnTradeChanged;
        }

        public void Dispose()
        {
            if (_tradeModel != null)
                _tradeModel.TradeClosed -= TradeModelOnTradeClosed;
        }
    }
}
