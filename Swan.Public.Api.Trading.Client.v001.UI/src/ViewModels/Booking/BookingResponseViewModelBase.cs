/*
 * Base for booking-result view models that offers two session commands, both of which close the
 * view model. The OK command passes an empty string to Close, and the close command passes the
 * view model itself.
 */
using System.Windows.Input;
using Cirrious.MvvmCross.ViewModels;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    public abstract class BookingResponseViewModelBase : ClientServiceViewModel
    {
        protected BookingResponseViewModelBase(IViewModelService viewModelService) : base(viewModelService)
        {
        }

        public ICommand OkCommand
        {
            get { return ViewModelService.CreateSessionCommand(() => Close(string.Empty)); }
        }
        
        public ICommand CloseCommand
        {
            get { return ViewModelService.CreateSessionCommand(() => Close(this)); }
        }
    }
}
