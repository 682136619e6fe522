/*
 * A messenger message that carries a NetworkState value from its sender to subscribers, fixed at
 * construction.
 */
using Cirrious.MvvmCross.Plugins.Messenger;
using Swan.Public.Api.Trading.Client.v001.UI.Services;

namespace Swan.Public.Api.Trading.Client.v001.UI.Messaging
{
    public class NetworkStateChangedMessage : MvxMessage
    {
        public NetworkState NetworkState { get; private set; }

        public NetworkStateChangedMessage(object sender, NetworkState networkState) : base(sender)
        {
            NetworkState = networkState;
        }
    }
}
