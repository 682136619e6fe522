/*
 * Turns a TradeRejectionReason into text. The enum member's name is the key, looked up in a text
 * source chosen by both the enum type and the client's ProductType.
 */
using System;
using System.Globalization;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class TradeRejectionReasonValueConverter : ClientServiceValueConverter<TradeRejectionReason>
    {
        protected override string Convert(TradeRejectionReason value, Type targetType, object parameter, CultureInfo culture)
        {
            return TextService.GetTextSourceForType(typeof(TradeRejectionReason), ClientService.ProductType).GetText(value.ToString());
        }
    }
}
