/*
 * Tracks network state through a settable current value, an IsConnected flag and a change event.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using System;

    public interface INetworkStateService
    {
        NetworkState CurrentNetworkState { get; set; }

        bool IsConnected { get; }

        event EventHandler<NetworkStateChangedEventArgs> NetworkStateChanged;
    }

    public enum NetworkState
    {
        /// <summary>
        /// Disconnected is 0, the enum default, so an unset NetworkState reads as Disconnected.
        /// </summary>
        Disconnected = 0,
        ConnectedMobileData = 1,
        ConnectedWifi = 2
    }
}
