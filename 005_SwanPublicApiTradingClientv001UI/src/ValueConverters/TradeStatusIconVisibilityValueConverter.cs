using System;
using System.Collections.Generic;
using System.Globalization;
using Cirrious.CrossCore.UI;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class TradeStatusIconVisibilityValueConverter : EnumVisibilityValueConverter<TradeStatus>
    {
        protected override MvxVisibility Convert(TradeStatus value, object parameter, CultureInfo culture)
        {
            // The icon shows only for Working and Working_Amended, and any other status goes to
            // the base Convert with this list.
            IList<TradeStatus> statuses = new List<TradeStatus> { TradeStatus.Working, TradeStatus.Working_Amended };
            return Convert(value, statuses);
        }
    }
}
