using System;

namespace Swan.Api.Client.Lightstreamer.Subscriptions
{
    /// <summary>
    /// Interface for typed ILsSubscription of a given T generic type
    /// </summary>
    /// <typeparam name="T">Generic to provide type information for item built from a lightstreamer stream</typeparam>
    internal interface ILsSubscription<T> : ILsSubscription
    {
        /// <summary>
        /// Event raised when an item is updated - client code should consume this for consumption
        /// </summary>
        event EventHandler<LightstreamerMessageEventArgs<T>> ItemUpdated;

        /// <summary>
        /// Raised when a structure events are generated
        /// </summary>
        event EventHandler<StructureUpdatedEventArgs> StructureUpdated;
    }
}
