/*
 * Production login screen: the base handles credentials for SessionType.Production, demo
 * availability comes from the client service, and the demo command opens DemoLoginViewModel.
 */
using System.Windows.Input;
using Cirrious.MvvmCross.ViewModels;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Session;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    public class LoginViewModel : LoginViewModelBase
    {
        public LoginViewModel(IViewModelService viewModelService, ICredentialsService credentialsService)
            : base(viewModelService, credentialsService, SessionType.Production)
        {
        }

        public override bool DemoAvailable => ViewModelService.ClientService.DemoAvailable;

        /// <summary>
        /// A new command is built on each read.
        /// </summary>
        public override ICommand DemoLoginCommand => new MvxCommand(() => ShowViewModel<DemoLoginViewModel>());
    }
}
