/*
 * Data a contingent stop order state machine reads: the market and limited-risk view models and
 * guaranteed flags, with MvvmCross change notification.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.BusinessLogic
{
    using Cirrious.MvvmCross.ViewModels;
    using ViewModels;

    public interface IContingentStopOrderStateMachineData : IMvxNotifyPropertyChanged
    {
        MarketViewModel MarketViewModel { get; }

        LimitedRiskSettingsViewModel LimitedRiskSettingsViewModel { get; }

        bool ContingentGuaranteedEnabled { get; }

        bool ContingentIsGuaranteed { get; }

        /// <summary>
        /// Write-only, so the consumer can set this flag but not read it back through this
        /// interface.
        /// </summary>
        bool ContingentIsGuaranteedStop { set; }

    }
}
