using System;
using System.Globalization;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Converters;
using Cirrious.CrossCore.UI;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    /// <summary>
    /// Is used to verify whether the locked property true and the current <see cref="TradeDirection"/> 
    /// is the same as the parameter. We don't check against the value here, 
    /// since that will have the same binding for the <see cref="IsEnabledValueConverter"/> 
    /// </summary>
    public class MarketBuySellLockedValueConverter : MvxValueConverter<MarketBuySellViewModel, bool>
    {
        protected override bool Convert(MarketBuySellViewModel value, Type targetType, object parameter, CultureInfo culture)
        {
            // The binding must supply a parameter such as "Buy"; a null parameter throws here. A
            // leading '!' is stripped by ParseDirection and otherwise ignored.
            string converterParameter = parameter.ToString();
            var converterDirection = converterParameter.ParseDirection();

            // An unlocked direction never reports locked, whatever the current direction is.
            if (!value.DirectionLocked)
            {
                return false;
            }

            // Locked on Sell: parameter "Sell" gives true, "Buy" gives false.
            return value.Direction == converterDirection;
        }
    }
}
