using System;
using System.Collections.Generic;
using System.Linq;
using Cirrious.CrossCore.Converters;
using Swan.Public.Api.Trading.Client.v001.Extensions;
using Swan.Public.Api.Trading.Client.v001.UI.Extensions;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
using Swan.Public.Api.Trading.Client.v001.UI.ValueConverters;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    /// <summary>
    /// View model class that shows details about a market.
    /// </summary>
    public class MarketInfoViewModel : TradingViewModelBase
    {
        public delegate void MarketSetEventHandler(object sender, EventArgs e);

        /// <summary>The value converter to convert time spans into time spans adjusted to the device's time zone.</summary>
        private readonly IMvxValueConverter converter =
            new TimeSpanToDeviceTimeZoneValueConverter(new FormatValueConverter("{0:hh}:{0:mm}"));

        /// <summary>
        ///     Called when the market is updated.
        /// </summary>
        public event MarketSetEventHandler MarketSet = (sender, e) => { };
        /// <summary>
        /// Initializes a new instance of the view model.
        /// </summary>
        /// <param name="viewModelService">Model service, exposes model access and navigation in models.</param>
        public MarketInfoViewModel(IViewModelService viewModelService) :
            base(Markets.TradingEntityType.NotSpecified, viewModelService)
        {
        }

        /// <summary>
        /// The net charge for guaranteed stops, and whether this is a percentage or points value. Used so that the formatting
        /// is done in one place.
        /// </summary>
        /// <value>GuaranteedChargeFormatted expressed as a string with a formatted value (points/%).</value>
        public string GuaranteedChargeFormatted
        {
            get
            {
                if (MarketViewModel == null)
                {
                    return null;
                }
                // Zero is shown as a bare "0", without a points or percent suffix.
                if (MarketViewModel.GuaranteedCharge == 0)
                {
                    return "0";
                }

                // Any type other than Points is shown as a percentage.
                return MarketViewModel.GuaranteedChargeType == DistanceType.Points
                           ? (MarketViewModel.GuaranteedCharge + SharedTextSource.GetText("PointsAbbrev"))
                           : (MarketViewModel.GuaranteedCharge + "%");
            }
        }

        /// <summary>
        /// The minimum distance applied to guaranteed stops, expressed as a string with a formatted value (points/%); used so
        /// that the formatting is done in one place.
        /// </summary>
        /// <value>GuaranteedMinDistanceFormatted expressed as a string with a formatted value (points/%).</value>
        public string GuaranteedMinDistanceFormatted
        {
            get
            {
                if (MarketViewModel == null)
                {
                    return null;
                }
                if (MarketViewModel.GuaranteedMinDistance == 0)
                {
                    return "0";
                }

                return MarketViewModel.GuaranteedMinDistanceType == DistanceType.Points
                           ? (MarketViewModel.GuaranteedMinDistance + SharedTextSource.GetText("PointsAbbrev"))
                           : (MarketViewModel.GuaranteedMinDistance + "%");
            }
        }

        /// <summary>
        /// The time that this market opens (adjusted for device time zone).
        /// </summary>
        /// <value>The MarketOpenTime date and time.</value>
        public string MarketOpenTime
        {
            get
            {
                // Unlike the other properties there is no null guard, so this must only be read
                // once a market is set.
                return (converter.Convert(MarketViewModel.MarketOpenTime, null, null, null)).ToString();
            }
        }

        /// <summary>
        /// The time that this market closes (adjusted for device time zone).
        /// </summary>
        /// <value>The MarketCloseTime date and time.</value>
        public string MarketCloseTime
        {
            get
            {
                return (converter.Convert(MarketViewModel.MarketCloseTime, null, null, null)).ToString();
            }
        }

        /// <summary>
        /// An array listing the opening-hours changes for this market. These are breaks in the normal opening hours of the
        /// market that will be in effect at times during validity of the market.
        /// </summary>
        /// <value>An array listing the opening-hours changes for this market, adjusted for device time zone.</value>
        public string[] UnderlyingBreaks
        {
            get
            {
                string[] res = null;
                // Null, not an empty array, when there is no market or no breaks, so the view can
                // hide the list.
                if (MarketViewModel != null && MarketViewModel.UnderlyingBreaks != null
                    && MarketViewModel.UnderlyingBreaks.Count > 0)
                {
                    res = MarketViewModel.UnderlyingBreaks.Select(
                         ub =>
                            converter.Convert(ub.BreakStart, null, null, null) + " - "
                            + converter.Convert(ub.BreakEnd, null, null, null)).ToArray();
                }
                return res;
            }
        }

        /// <summary>
        /// Constructed to ensure that this is safe to data bind to
        /// </summary>
        /// <value>The name of the market, or an empty string if there is none.</value>
        public string MarketName
        {
            get
            {
                if (MarketViewModel == null)
                {
                    return string.Empty;
                }
                // Both checks keep bindings from ever receiving null.
                if (MarketViewModel.Name == null)
                {
                    return string.Empty;
                }
                return MarketViewModel.Name;
            }
        }

        /// <summary>
        ///     The charges for spread bookings on this market, by amount range.
        /// </summary>
        public IList<BandListItem> SpreadFinancialProfileBands
        {
            get
            {
                if (MarketViewModel != null)
                {
                    // Fetched from the service on every read, so each read of this property,
                    // including ShowSpreads, calls the service again.
                    var bands = ViewModelService.ClientService.SwanClient.SpreadProfileService.GetSpreadBandsForMarket(
                        MarketViewModel.Market);
                    // Null rather than an empty list when there are no bands.
                    if (bands == null || bands.Count == 0)
                    {
                        return null;
                    }
                    int bandCount = bands.Count;
                    return
                        bands.Select(
                            (x, i) =>
                            new BandListItem() { BandRange = x.LowerLimit
                                    + (i < bandCount - 1
                                           ? " – " + bands[i + 1].LowerLimit
                                           : "+"), 
                                           Amount = x.Amount +
                                           (x.UnitType == UnitType.Point ? "pts" : "%") }).ToList();
                }
                return null;
            }
        }

        /// <summary>
        ///     The charges for margin bookings on this market, by amount range.
        /// </summary>
        public IList<BandListItem> MarginFinancialProfileBands
        {
            get
            {
                if (MarketViewModel != null)
                {
                    var bands = ViewModelService.ClientService.SwanClient.MarginProfileService.GetMarginBandsForMarket(
                        MarketViewModel.Market);
                    if (bands == null || bands.Count == 0)
                    {
                        return null;
                    }
                    // Uses the same range rule as the spread bands, but the amount is shown as a
                    // margin range.
                    int bandCount = bands.Count;
                    return
                        bands.Select(
                            (x, i) =>
                            new BandListItem()
                            {
                                BandRange = x.LowerLimit
                                    + (i < bandCount - 1
                                           ? " – " + bands[i + 1].LowerLimit
                                           : "+"), 
                                           Amount = GetRange(x.Amount, x.UnitType)
                                 }).ToList();
                }
                return null;
            }
        }

        /// <summary>
        ///     The expiry date/time of this market.
        /// </summary>
        public string MarketExpiry
        {
            // ExpiryDate is converted to text with the default format of the current culture.
            get { return MarketViewModel == null ? string.Empty :
                (MarketViewModel.ExpiryDate.HasValue ? MarketViewModel.ExpiryDate.ToString() : TextSource.GetText("NonExpiring")); }
        }

        /// <summary>
        ///     Gets a range string from the minimum margin requirement of the market to the given amount.
        /// </summary>
        /// <param name="amount">The specific amount.</param>
        /// <param name="unitType">unitType of the market.</param>
        /// <returns>A string representation of the market range.</returns>
        private string GetRange(decimal amount, UnitType unitType)
        {
            string detail = unitType == UnitType.Point ? "pts" : "%";
            // Runs from the market's minimum margin requirement to the band amount with the same
            // unit on both ends, for example min 5 and amount 20 in points gives "5pts – 20pts".
            return MarketViewModel.MinMarginRequirement + detail + " – " + amount + detail;
        }

        /// <summary>
        ///     Gets a boolean value indicating whether the spreads have to be shown.
        /// </summary>
        public bool ShowSpreads
        {
            get
            {
                var hideSpreads = HideSpreads;
                // The setting is checked first so the band service is not called when spreads are
                // hidden.
                if (hideSpreads)
                 {
                     return false;
                 }
                // This reads SpreadFinancialProfileBands twice, and each read queries the service
                // again.
                if (SpreadFinancialProfileBands == null)
                {
                    return false;
                }
                if (SpreadFinancialProfileBands.Count == 0)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Gets a boolean value that determines whether to hide the spreads, read from the settings.
        /// </summary>
        private bool HideSpreads
        {
            get
            {
                return SharedTextSource.GetBoolSetting("HideMarketInfoSpreads");
            }
        }


        /// <summary>
        ///     Gets a boolean value indicating whether the expiry has to be shown.
        /// </summary>
        public bool ShowExpiry
        {
            get
            {
                return !SharedTextSource.GetBoolSetting("HideMarketInfoExpiryDate");
            }
        }

        /// <summary>
        ///     Gets a boolean value indicating whether the basis of expiry has to be shown.
        /// </summary>
        public bool ShowBasisOfExpiry
        {
            // Reads MarketViewModel without a null check, so this is only read after a market is
            // set.
            get { return ShowExpiry && !string.IsNullOrEmpty(MarketViewModel.BasisOfExpiry); }
        }

        /// <summary>
        /// Setter for the market in the view model, which also refreshes all market details.
        /// </summary>
        /// <param name="marketModel">Set the current market.</param>
        /// <returns>True if market configuration is complete; False if market should not be set in view model.</returns>
        protected override bool TrySetMarketModel(IMarketModel marketModel)
        {
            var result = base.TrySetMarketModel(marketModel);
            if (result)
            {
                // These handlers are added on each successful set and are never removed.
                MarketViewModel.GuaranteedChargeTypeChanged += (sender, args) => RaisePropertyChanged(() => GuaranteedChargeFormatted);
                MarketViewModel.GuaranteedChargeChanged += (sender, args) => RaisePropertyChanged(() => GuaranteedChargeFormatted);
                MarketViewModel.GuaranteedMinDistanceTypeChanged += (sender, args) => RaisePropertyChanged(() => GuaranteedMinDistanceFormatted);
                MarketViewModel.GuaranteedMinDistanceChanged += (sender, args) => RaisePropertyChanged(() => GuaranteedMinDistanceFormatted);
                MarketViewModel.MarketOpenTimeChanged += (sender, args) => RaisePropertyChanged(() => MarketOpenTime);
                MarketViewModel.MarketCloseTimeChanged += (sender, args) => RaisePropertyChanged(() => MarketCloseTime);
                MarketViewModel.UnderlyingBreaksChanged += (sender, args) => RaisePropertyChanged(() => UnderlyingBreaks);
                MarketViewModel.NameChanged += (sender, args) => RaisePropertyChanged(() => MarketName);
                MarketViewModel.ExpiryDateChanged += (sender, args) => RaisePropertyChanged(() => MarketExpiry);
                
                // Every displayed value is refreshed at once because all of them depend on the
                // newly set market.
                RaisePropertyChanged(() => GuaranteedChargeFormatted);
                RaisePropertyChanged(() => GuaranteedMinDistanceFormatted);
                RaisePropertyChanged(() => SpreadFinancialProfileBands);
                RaisePropertyChanged(() => MarginFinancialProfileBands);
                RaisePropertyChanged(() => MarketOpenTime);
                RaisePropertyChanged(() => MarketCloseTime);
                RaisePropertyChanged(() => MarketExpiry);
                RaisePropertyChanged(() => UnderlyingBreaks);
                RaisePropertyChanged(() => MarketName);
                RaisePropertyChanged(() => ShowSpreads);
                RaisePropertyChanged(() => ShowExpiry);
                RaisePropertyChanged(() => ShowBasisOfExpiry);

                // Raised only after the properties have been refreshed, so listeners see the new
                // market's values.
                MarketSet(this, EventArgs.Empty);
            }
            return result;
        }

        /// <summary>
        /// Always valid; this screen is read-only.
        /// </summary>
        protected override bool AreLimitedRiskSettingsValid
        {
            get { return true; }
        }
    }
}
