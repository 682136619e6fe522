/*
 * Localizes an order rejection reason by its enum member name, in a text source chosen for both
 * the enum type and the client's product type.
 */
using System;
using System.Globalization;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class OrderRejectionReasonValueConverter : ClientServiceValueConverter<OrderRejectionReason>
    {
        protected override string Convert(OrderRejectionReason value, Type targetType, object parameter, CultureInfo culture)
        {
            return TextService.GetTextSourceForType(typeof(OrderRejectionReason), ClientService.ProductType).GetText(value.ToString());
        }
    }
}
