/*
 * Adds a confirm-then-logout flow to the options list. Logout publishes a confirmation request and
 * listens for the response, and only a Yes answer calls the client service's Logout. The listening
 * subscription lives in one token field, which is released when a response arrives or when the
 * view model stops.
 */
using Cirrious.MvvmCross.Plugins.Messenger;
using Swan.Public.Api.Trading.Client.v001.UI.Messaging;
using Swan.Public.Api.Trading.Client.v001.UI.Services;

namespace Swan.Public.Api.Trading.Client.v001.UI.MvvmCross.ViewModels.Base
{
    public abstract class OptionsListWithLogoutViewModel : OptionsListViewModel
    {
        private MvxSubscriptionToken logoutSubscriptionToken;

        protected OptionsListWithLogoutViewModel(IViewModelService viewModelService)
            : base(viewModelService)
        { }

        public override void DoStop()
        {
            base.DoStop();

            if (logoutSubscriptionToken == null)
            {
                return;
            }

            logoutSubscriptionToken.Dispose();
            logoutSubscriptionToken = null;
        }

        protected void Logout()
        {
            var confirmationRequestMessage = new ConfirmationRequestMessage(this);
            // Any earlier pending subscription is disposed first, so repeated Logout calls leave a
            // single handler.
            if (logoutSubscriptionToken != null)
            {
                logoutSubscriptionToken.Dispose();
            }
            // Subscribing before publishing means a response sent straight back is not missed. The
            // handler runs on the main thread.
            logoutSubscriptionToken = MessengerService.Messenger.SubscribeOnMainThread<ConfirmationResponseMessage>(OnConfirmationResponseMessageReceieved);
            MessengerService.Messenger.Publish(confirmationRequestMessage);
        }

        private void OnConfirmationResponseMessageReceieved(ConfirmationResponseMessage message)
        {
            // The token is released on the first response received, so the handler deals with one
            // response per Logout call.
            logoutSubscriptionToken.Dispose();
            logoutSubscriptionToken = null;

            if (message.Reponse != ConfirmationResponseMessage.ConfirmationResponse.Yes)
            {
                return;
            }

            this.DoLogout();
        }

        private object DoLogout()
        {
            ViewModelService.ClientService.Logout();
            return null;
        }
    }
}
