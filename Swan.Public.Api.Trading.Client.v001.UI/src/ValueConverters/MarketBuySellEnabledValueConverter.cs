using System;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Converters;
using Cirrious.CrossCore.UI;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking;
using System.Globalization;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    /// <summary>
    /// Returns true, when we're not locked and the value is equal to the parameter.
    /// Unless the parameter is prepended with an '!', in which case it returns true when the value differs.
    /// </summary>
    public class MarketBuySellEnabledValueConverter : MvxValueConverter<MarketBuySellViewModel, bool>
    {
        protected override bool Convert(MarketBuySellViewModel value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null parameter throws, and the parameter is parsed before the lock check, so a bad
            // parameter throws even while locked.
            string converterParameter = parameter.ToString();
            var acceptedValue = !converterParameter.NotEquals();
            var converterDirection = converterParameter.ParseDirection();

            // While the direction is locked, both choices are disabled.
            if (value.DirectionLocked)
            {
                return false;
            }

            if (acceptedValue)
            {
                // "Buy" enables the control only while the direction is Buy.
                return value.Direction == converterDirection;
            }

            // "!Buy" enables the control while the direction is anything other than Buy.
            return value.Direction != converterDirection;
        }
    }
}
