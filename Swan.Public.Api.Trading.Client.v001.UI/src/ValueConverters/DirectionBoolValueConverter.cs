/*
 * Binds a TradeDirection to a bool by comparing it with a direction taken from the binding
 * parameter. The parameter text also sets an inversion flag. Convert tests equality, and
 * ConvertBack turns the bool back into that direction or its opposite.
 */
using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class DirectionBoolValueConverter : MvxValueConverter<TradeDirection, bool>
    {
        protected override bool Convert(TradeDirection value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter must not be null, because ToString is called on it.
            var param = parameter.ToString();
            var isInverted = param.NotEquals();
            var direction = param.ParseDirection();

            return isInverted
                       ? value != direction
                       : value == direction;
        }

        protected override TradeDirection ConvertBack(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            var param = parameter.ToString();
            var isInverted = param.NotEquals();
            var direction = param.ParseDirection();
            // Any direction other than Buy pairs with Buy. For example, with Sell parsed and no
            // inversion, true gives Sell and false gives Buy.
            var otherDirection = direction == TradeDirection.Buy
                                     ? TradeDirection.Sell
                                     : TradeDirection.Buy;

            if (isInverted)
            {
                value = !value;
            }
            return value
                       ? direction
                       : otherDirection;
        }
    }
}
