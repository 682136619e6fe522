using Lightstreamer.DotNet.Client;
using System;

namespace Swan.Api.Client.Lightstreamer.Client
{
    /// <summary>
    /// Lightstreamer connection listener interface.  Supports standard lightstreamer IConnectionListener plus expanded event reporting
    /// </summary>
    internal interface ILsConnectionListener : IConnectionListener
    {
        /// <summary>
        /// Raised when the lightstreamer connection has been disconnected
        /// </summary>
        event EventHandler<LsClientDisconnectedEventArgs> Disconnected;
    }
}
