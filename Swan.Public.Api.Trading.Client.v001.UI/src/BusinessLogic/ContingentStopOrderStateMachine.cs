/*
 * Keeps a contingent stop's guaranteed flag consistent with the current market view model and the
 * limited-risk setting. The constructor, and every MarketViewModel property change on the data
 * object, re-runs the checks, detaches from the previous market and attaches to the new one, if
 * there is one. Trading-state and guaranteed-availability events from the market re-run the
 * matching check. The chosen value is written back to the data object through
 * ContingentIsGuaranteed. The enabled and validity flags are computed on demand from the same
 * inputs.
 */
using System;
using System.ComponentModel;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.UI.BusinessLogic
{
    public class ContingentStopOrderStateMachine
    {
        private readonly IContingentStopOrderStateMachineData _data;
        private bool _contingentIsGuaranteed;
        private MarketViewModel _marketViewModel;

        public ContingentStopOrderStateMachine(IContingentStopOrderStateMachineData data)
        {
            _data = data;
            // Runs before subscribing to the data's PropertyChanged, so the initial market view
            // model is handled here directly rather than through an event.
            CheckAndSubscribeMarketViewModel();
            _data.PropertyChanged += DataOnPropertyChanged;
        }

        private void CheckAndSubscribeMarketViewModel()
        {
            if (_marketViewModel != null)
            {
                // Unsubscribing first stops a replaced market from still driving this machine.
                // Without it, re-selecting the same market would attach each handler twice.
                _marketViewModel.AllowGuaranteedOrdersChanged -= MarketViewModelOnAllowGuaranteedOrdersChanged;
                _marketViewModel.TradingStateChanged -= MarketViewModelOnTradingStateChanged;
            }
            if (_data.MarketViewModel != null)
            {
                // Both checks read _data.MarketViewModel, the incoming market, before
                // _marketViewModel is replaced, so they already see the new market's flags.
                CheckTradingState();
                CheckGuaranteedOrders();
                _marketViewModel = _data.MarketViewModel;
                _marketViewModel.TradingStateChanged += MarketViewModelOnTradingStateChanged;
                _marketViewModel.AllowGuaranteedOrdersChanged += MarketViewModelOnAllowGuaranteedOrdersChanged;
            }
        }

        private void CheckTradingState()
        {
            // A market that cannot book only forces guaranteed off. When trading resumes, the
            // trading-state handler does not restore the flag.
            if (!_data.MarketViewModel.CanBookTrade)
            {
                ContingentIsGuaranteed = false;
            }
            // Raised whether or not the flag changed, because ContingentGuaranteedEnabled depends
            // on CanBookTrade either way.
            _data.RaisePropertyChanged(() => _data.ContingentGuaranteedEnabled);
        }

        private void CheckGuaranteedOrders()
        {
            // Always forces guaranteed on, but the next check can turn it off again, so Never
            // or a market without guaranteed orders wins over Always.
            var riskType = _data.LimitedRiskSettingsViewModel.LimitedRiskType;
            if (riskType == LimitedRiskType.Always)
            {
                ContingentIsGuaranteed = true;
            }
            if (!_data.MarketViewModel.AllowGuaranteedOrders || riskType == LimitedRiskType.Never)
            {
                ContingentIsGuaranteed = false;
            }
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
        }

        private void MarketViewModelOnAllowGuaranteedOrdersChanged(object sender, EventArgs eventArgs)
        {
            CheckGuaranteedOrders();
            // CheckGuaranteedOrders only sets the value, while the enabled flag also depends on
            // AllowGuaranteedOrders, so it is re-raised here.
            _data.RaisePropertyChanged(() => _data.ContingentGuaranteedEnabled);
        }

        public bool ContingentGuaranteedEnabled
        {
            get
            {
                // The user may only toggle guaranteed under Optional; under Always or
                // Never the value is fixed by CheckGuaranteedOrders.
                return _data.MarketViewModel != null &&
                       _data.MarketViewModel.CanBookTrade &&
                       _data.MarketViewModel.AllowGuaranteedOrders &&
                       _data.LimitedRiskSettingsViewModel.LimitedRiskType == LimitedRiskType.Optional;
            }
        }

        public bool ContingentIsGuaranteed
        {
            get { return _contingentIsGuaranteed; }
            // There is no equality check: each assignment mirrors the value into
            // ContingentIsGuaranteedStop and raises a change, even when the value is the same.
            set
            {
                _contingentIsGuaranteed = value;
                _data.ContingentIsGuaranteedStop = value;
                _data.RaisePropertyChanged(() => _data.ContingentIsGuaranteed);
            }
        }

        public bool AreLimitedRiskSettingsValid
        {
            get
            {
                // With no market selected, the settings count as valid. The only rejected case is
                // Always on a market whose AllowGuaranteedOrders is false, which returns false;
                // Optional or Never on that market returns true.
                if (_data.MarketViewModel == null) return true;
                if (_data.LimitedRiskSettingsViewModel.LimitedRiskType == LimitedRiskType.Always && !_data.MarketViewModel.AllowGuaranteedOrders)
                {
                    return false;
                }
                return true;
            }
        }
    }
}
