namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using System;

    /// <summary>
    /// Carries the network state that has just been reported.
    /// </summary>
    public class NetworkStateChangedEventArgs : EventArgs
    {
        public NetworkStateChangedEventArgs(NetworkState networkState)
        {
            NetworkState = networkState;
        }

        public NetworkState NetworkState { get; private set; }
    }
}
