using System.Collections.Generic;
using Cirrious.CrossCore.UI;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{

    /// <summary>
    /// Converts an <see cref="OrderStatus"/> to <see cref="MvxVisibility.Visible"/>, if the value is 
    /// <see cref="OrderStatus.Cancelled"/>. Otherwise it returns <see cref="MvxVisibility.Collapsed"/>. 
    /// </summary>
    public class OrderStatusIconVisibilityValueConverter : EnumVisibilityValueConverter<OrderStatus>
    {
        /// <summary>
        /// Converts a value to <see cref="MvxVisibility"/>.
        /// </summary>
        /// <param name="value">The order status.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// A Visibility value.
        /// </returns>
        protected override MvxVisibility Convert(OrderStatus value, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only Cancelled shows the icon; add further statuses to this list to make them visible
            // too. The list is rebuilt on every conversion.
            IList<OrderStatus> visibleValues = new List<OrderStatus> { OrderStatus.Cancelled };
            // Delegates to the base class overload, which returns Visible when the value is in the
            // list and Collapsed otherwise.
            return Convert(value, visibleValues);
        }

    }
}
