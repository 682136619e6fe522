/*
 * Data a stop order state machine reads: the market and limited-risk view models, whether
 * guaranteed and trailing stops are enabled or chosen, and change notification.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.BusinessLogic
{
    using Cirrious.MvvmCross.ViewModels;
    using ViewModels;

    public interface IStopOrderStateMachineData : IMvxNotifyPropertyChanged
    {
        MarketViewModel MarketViewModel { get; }

        LimitedRiskSettingsViewModel LimitedRiskSettingsViewModel { get; }

        bool GuaranteedEnabled { get; }

        bool TrailingEnabled { get; }

        bool TrailingStepEnabled { get; }

        bool IsGuaranteed { get; }

        bool IsTrailing { get; }

        /// <summary>
        /// Write-only setters here and on TrailingStep let the consumer push values back without
        /// reading them.
        /// </summary>
        bool IsGuaranteedStop { set; }

        decimal? TrailingStep { set; }
    }
}
