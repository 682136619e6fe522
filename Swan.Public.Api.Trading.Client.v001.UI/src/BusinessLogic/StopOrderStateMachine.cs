/*
 * Decides which stop-order options (guaranteed, trailing and trailing step) are set and editable,
 * from the order type, the market view model and the limited-risk setting. The constructor and
 * MarketViewModel changes on the data object re-run the market checks and move subscriptions to
 * the new market's trading-state, guaranteed and trailing availability events. Setting OrderType,
 * IsGuaranteed, IsTrailing or WasGuaranteed writes through to the data object where needed. Each
 * of these setters also raises change notifications for every enabled flag that depends on it.
 * Guaranteed and trailing exclude each other: while one is on, the other's toggle is disabled.
 */
using System;
using System.ComponentModel;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Booking;
using Booking = Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.BusinessLogic
{
    public class StopOrderStateMachine
    {
        private readonly IStopOrderStateMachineData _data;
        /// <summary>
        /// When true, limited-risk validation applies only while OrderType is Stop; see
        /// AreLimitedRiskSettingsValid.
        /// </summary>
        private readonly bool _forSingleOrderType;
        /// <summary>
        /// Null means no order type has been chosen yet, which OrderTypeIsNullOrStop treats the
        /// same as Stop.
        /// </summary>
        private OrderType? _orderType;
        private bool _isGuaranteed;
        private bool _isTrailing;
        /// <summary>
        /// Set from outside. While true, it disables both the guaranteed and trailing toggles.
        /// </summary>
        private bool _wasGuaranteed;
        private MarketViewModel _marketViewModel;

        public StopOrderStateMachine(IStopOrderStateMachineData data, bool forSingleOrderType)
        {
            _data = data;
            _forSingleOrderType = forSingleOrderType;
            CheckAndSubscribeMarketViewModel();
            _data.PropertyChanged += DataOnPropertyChanged;
        }

        private void CheckAndSubscribeMarketViewModel()
        {
            if (_marketViewModel != null)
            {
                _marketViewModel.AllowTrailingOrdersChanged -= MarketViewModelOnAllowTrailingOrdersChanged;
                _marketViewModel.AllowGuaranteedOrdersChanged -= MarketViewModelOnAllowGuaranteedOrdersChanged;
                _marketViewModel.TradingStateChanged -= MarketViewModelOnTradingStateChanged;
            }
            if (_data.MarketViewModel != null)
            {
                // Trading state and the guaranteed policy run before the trailing check. All three
                // read _data.MarketViewModel, the incoming market, before _marketViewModel is
                // replaced.
                CheckTradingState();
                CheckGuaranteedOrders();
                CheckTrailingOrders();
                _marketViewModel = _data.MarketViewModel;
                _marketViewModel.TradingStateChanged += MarketViewModelOnTradingStateChanged;
                _marketViewModel.AllowGuaranteedOrdersChanged += MarketViewModelOnAllowGuaranteedOrdersChanged;
                _marketViewModel.AllowTrailingOrdersChanged += MarketViewModelOnAllowTrailingOrdersChanged;
            }
        }

        private void CheckTradingState()
        {
            if (!_data.MarketViewModel.CanBookTrade) 
            {
                IsGuaranteed = false;
            }
            _data.RaisePropertyChanged(() => _data.GuaranteedEnabled);
        }

        private void CheckGuaranteedOrders()
        {
            var riskType = _data.LimitedRiskSettingsViewModel.LimitedRiskType;
            if (riskType == LimitedRiskType.Always)
            {
                // Under Always, guaranteed follows the order type: Stop or unset gives true, and
                // Limit gives false.
                IsGuaranteed = OrderTypeIsNullOrStop;
            }
            // Runs after the Always branch so Never or a market without guaranteed orders
            // overrides it.
            if (!_data.MarketViewModel.AllowGuaranteedOrders || riskType == LimitedRiskType.Never)
            {
                IsGuaranteed = false;
            }
        }

        private void CheckTrailingOrders()
        {
            if (!_data.MarketViewModel.AllowTrailingOrders)
            {
                // Clearing trailing through the IsTrailing setter also clears TrailingStep.
                IsTrailing = false;
            }
            _data.RaisePropertyChanged(() => _data.TrailingEnabled);
        }

        private void DataOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == "MarketViewModel")
            {
                CheckAndSubscribeMarketViewModel();
            }
        }

        private void MarketViewModelOnTradingStateChanged(object sender, EventArgs eventArgs)
        {
            CheckTradingState();
            // Resumed trading re-applies the guaranteed policy, so under Always guaranteed turns
            // back on after CheckTradingState cleared it.
            if (_data.MarketViewModel.CanBookTrade)
            {
                CheckGuaranteedOrders();
            }
        }

        private void MarketViewModelOnAllowTrailingOrdersChanged(object sender, EventArgs eventArgs)
        {
            CheckTrailingOrders();
        }

        private void MarketViewModelOnAllowGuaranteedOrdersChanged(object sender, EventArgs eventArgs)
        {
            CheckGuaranteedOrders();
            _data.RaisePropertyChanged(() => _data.GuaranteedEnabled);
        }

        public OrderType? OrderType
        {
            get { return _orderType; }
            set
            {
                // Re-selecting the same order type returns early, raises nothing and leaves
                // guaranteed and trailing as they are.
                if (OrderType == value) return;
                _orderType = value;
                if (_orderType == Booking.OrderType.Limit)
                {
                    // Limit orders carry neither option. These two setters raise every enabled
                    // flag themselves, which is why only the other branch raises them explicitly.
                    IsGuaranteed = false;
                    IsTrailing = false;
                }
                else
                {
                    _data.RaisePropertyChanged(() => _data.GuaranteedEnabled);
                    _data.RaisePropertyChanged(() => _data.TrailingEnabled);
                    _data.RaisePropertyChanged(() => _data.TrailingStepEnabled);
                }
                // Re-applies the policy for the new type; for example, under Always, switching
                // from Limit to Stop sets guaranteed back to true.
                CheckGuaranteedOrders();
            }
        }

        public bool WasGuaranteed
        {
            get { return _wasGuaranteed; }
            set
            {
                _wasGuaranteed = value;
                // All three enabled flags depend on WasGuaranteed, so each is re-raised.
                _data.RaisePropertyChanged(() => _data.GuaranteedEnabled);
                _data.RaisePropertyChanged(() => _data.TrailingEnabled);
                _data.RaisePropertyChanged(() => _data.TrailingStepEnabled);
            }
        }

        public bool GuaranteedEnabled
        {
            get
            {
                // User-toggleable only under Optional, and never while trailing or after
                // the order was already guaranteed.
                return _data.MarketViewModel != null &&
                       _data.MarketViewModel.CanBookTrade &&
                       _data.MarketViewModel.AllowGuaranteedOrders &&
                       OrderTypeIsNullOrStop &&
                       !WasGuaranteed &&
                       !IsTrailing &&
                       _data.LimitedRiskSettingsViewModel.LimitedRiskType == LimitedRiskType.Optional;
            }
        }

        public bool TrailingEnabled
        {
            get
            {
                // Unlike GuaranteedEnabled, this flag does not require CanBookTrade or any
                // particular limited-risk type.
                return _data.MarketViewModel != null &&
                       _data.MarketViewModel.AllowTrailingOrders &&
                       OrderTypeIsNullOrStop &&
                       !WasGuaranteed &&
                       !IsGuaranteed;
            }
        }
        public bool TrailingStepEnabled
        {
            get
            {
                // A step can only be edited while trailing is on and the order is a Stop or has no
                // type yet.
                return OrderTypeIsNullOrStop && IsTrailing;
            }
        }

        public bool IsGuaranteed
        {
            get { return _isGuaranteed; }
            // Raises TrailingEnabled and TrailingStepEnabled because trailing is disabled while
            // guaranteed is on. GuaranteedEnabled does not read this value, so it is not raised.
            set
            {
                _isGuaranteed = value;
                _data.IsGuaranteedStop = value;
                _data.RaisePropertyChanged(() => _data.IsGuaranteed);
                _data.RaisePropertyChanged(() => _data.TrailingEnabled);
                _data.RaisePropertyChanged(() => _data.TrailingStepEnabled);
            }
        }
        public bool IsTrailing
        {
            get { return _isTrailing; }
            set
            {
                _isTrailing = value;
                // Turning trailing off discards the step value held on the data object.
                if (!value)
                    _data.TrailingStep = null;
                _data.RaisePropertyChanged(() => _data.IsTrailing);
                _data.RaisePropertyChanged(() => _data.GuaranteedEnabled);
                _data.RaisePropertyChanged(() => _data.TrailingStepEnabled);
            }
        }

        public bool AreLimitedRiskSettingsValid
        {
            get
            {
                // Single-order-type forms skip the check unless the type is Stop. An unset
                // OrderType also skips it, because null is not equal to Stop.
                if (_forSingleOrderType && OrderType != Booking.OrderType.Stop) return true;
                if (_data.MarketViewModel == null) return true;
                if (_data.LimitedRiskSettingsViewModel.LimitedRiskType == LimitedRiskType.Always && !_data.MarketViewModel.AllowGuaranteedOrders)
                {
                    return false;
                }
                return true;
            }
        }

        private bool OrderTypeIsNullOrStop
        {
            get
            {
                // Null counts as Stop, so the stop options stay available before a type is chosen;
                // Limit returns false.
                return OrderType.HasValue ? OrderType == Booking.OrderType.Stop : true;
            }
        }
    }
}
