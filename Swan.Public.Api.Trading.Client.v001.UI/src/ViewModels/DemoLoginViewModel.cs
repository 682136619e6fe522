/*
 * Login screen for the demo session type. It passes SessionType.Demo to the shared login base and
 * reports no demo option. Its demo command navigates to the regular LoginViewModel.
 */
using System.Windows.Input;
using Cirrious.MvvmCross.ViewModels;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Session;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    public class DemoLoginViewModel : LoginViewModelBase
    {
        public DemoLoginViewModel(IViewModelService viewModelService, ICredentialsService credentialsService)
            : base(viewModelService, credentialsService, SessionType.Demo)
        {
        }

        public override bool DemoAvailable
        {
            get { return false; }
        }

        public override ICommand DemoLoginCommand
        {
            get
            {
                return new MvxCommand(() => ShowViewModel<LoginViewModel>());
            }
        }
    }
}
