using Cirrious.CrossCore.UI;
using Cirrious.MvvmCross.Plugins.Visibility;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    /// <summary>
    /// Sets the visibility to <see cref="MvxVisibility.Visible"/> if the <see cref="IOrderResponseViewModel"/>
    /// is linked and its <see cref="OrderType"/> is <see cref="OrderType.Limit"/>.
    /// Otherwise it returns <see cref="MvxVisibility.Collapsed"/>.
    /// </summary>
    /// <seealso cref="Cirrious.MvvmCross.Plugins.Visibility.MvxBaseVisibilityValueConverter" />
    public class LinkedOrderIsStop : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, System.Globalization.CultureInfo culture)
        {
            var editableOrder = value as IOrderResponseViewModel;

            if (editableOrder != null)
            {
                // A linked order whose type is Limit counts as the linked stop here, although the
                // class is named for stops.
                bool displayOrder = OrderIsLinkedStop(editableOrder);

                return displayOrder ? MvxVisibility.Visible : MvxVisibility.Collapsed;

            }
            // Null, or any object that is not an IOrderResponseViewModel, hides the marker instead
            // of throwing.
            return MvxVisibility.Collapsed;
        }

        public static bool OrderIsLinkedStop(IOrderResponseViewModel editableOrder)
        {
            // Both conditions are required: an unlinked Limit order, or a linked order of another
            // type, returns false.
            return editableOrder.LinkedTradeInstructionIdentifier != null && editableOrder.OrderType == OrderType.Limit;
        }

    }
}
