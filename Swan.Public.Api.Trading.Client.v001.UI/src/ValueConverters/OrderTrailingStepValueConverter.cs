/*
 * Defines two converters, one for edited orders and one for opened orders, that both render
 * trailing-stop text. Each passes its order's TrailingStep and Distance, together with the
 * converter's text service, to TrailingStepDescriptionUtility.GetTrailingFormattedString. Keeping
 * the formatting in one utility makes the two views produce the same text.
 */
using System;
using System.Globalization;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class EditedOrderTrailingStepValueConverter : TextServiceValueConverter<EditedOrderViewModel>
    {
        protected override string Convert(EditedOrderViewModel value, Type targetType, object parameter, CultureInfo culture)
        {
            return TrailingStepDescriptionUtility.GetTrailingFormattedString(value.TrailingStep, value.Distance, TextService);
        }        
    }

    public class OpenedOrderTrailingStepValueConverter : TextServiceValueConverter<OpenedOrderViewModel>
    {
        protected override string Convert(OpenedOrderViewModel value, Type targetType, object parameter, CultureInfo culture)
        {
            return TrailingStepDescriptionUtility.GetTrailingFormattedString(value.TrailingStep, value.Distance, TextService);
        }
    }
}
