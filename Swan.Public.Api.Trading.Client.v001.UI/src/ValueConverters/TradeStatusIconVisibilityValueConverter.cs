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
            // TradeStatus has no working state (Working, Working_Amended), so no status shows the
            // icon; every status goes to the base Convert with this list.
            IList<TradeStatus> statuses = new List<TradeStatus>();
            return Convert(value, statuses);
        }
    }
}
