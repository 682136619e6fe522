using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    /// <summary>
    /// Adds nothing to OrderViewModel, so a linked order displays exactly like any other order.
    /// </summary>
    public class LinkedOrderViewModel : OrderViewModel
    {
        public LinkedOrderViewModel(OrderDto linkedOrder, CurrencyDto currency,
           ITextService textService)
           : base(linkedOrder, currency, textService)
        {
        }
    }
}
