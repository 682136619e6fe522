namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using System;
    using Cirrious.MvvmCross.Plugins.Messenger;
    using Swan.Api.Client.Instrumentation;
    using Swan.Public.Api.Trading.Client.v001.UI.Messaging;

    /// <summary>
    /// Keeps the network state the platform last published (NetworkStateChangedMessage); it is
    /// Disconnected until the first message.
    /// </summary>
    public class NetworkStateService : ServiceBase, INetworkStateService
    {
        readonly MvxSubscriptionToken _networkStateChangedSubscription;
        NetworkState _currentNetworkState;

        public NetworkStateService(IMvxMessenger messenger, ILogging logging) : base(logging)
        {
            // The token is kept in a field because MvvmCross holds subscriptions weakly by
            // default, and dropping the token would end the subscription.
            _networkStateChangedSubscription =
                messenger.Subscribe<NetworkStateChangedMessage>(NetworkStateChangedMessageReceived);
        }

        public event EventHandler<NetworkStateChangedEventArgs> NetworkStateChanged;

        /// <summary>
        /// NetworkStateChanged is raised only when the value changes.
        /// </summary>
        public NetworkState CurrentNetworkState
        {
            get
            {
                return _currentNetworkState;
            }
            set
            {
                if (_currentNetworkState == value)
                {
                    return;
                }
                _currentNetworkState = value;

                // Subscribe delivers on the publishing thread, so the log and the event run on
                // that thread.
                Log("Network state changed to {0}.", value);

                var handler = NetworkStateChanged;
                if (handler != null) handler(this, new NetworkStateChangedEventArgs(value));
            }
        }

        public bool IsConnected
        {
            get
            {
                // Every state other than Disconnected counts as connected.
                return CurrentNetworkState != NetworkState.Disconnected;
            }
        }

        void NetworkStateChangedMessageReceived(NetworkStateChangedMessage networkStateChangedMessage)
        {
            CurrentNetworkState = networkStateChangedMessage.NetworkState;
        }
    }
}
