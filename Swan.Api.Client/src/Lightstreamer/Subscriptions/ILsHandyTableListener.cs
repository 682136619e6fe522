using System;
using Lightstreamer.DotNet.Client;

namespace Swan.Api.Client.Lightstreamer.Subscriptions
{
    /// <summary>
    /// Interface providing additional events and properties to standard lightstreamer <see>IHandyTableListener</see>
    /// </summary>
    internal interface ILsHandyTableListener: IHandyTableListener
    {
        /// <summary>
        /// Event raised when an update is received
        /// </summary>
        event EventHandler<UpdateInfoEventArgs> UpdateRecieved;
    }
}
