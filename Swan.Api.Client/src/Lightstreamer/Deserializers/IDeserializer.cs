using Lightstreamer.DotNet.Client;
using Swan.Api.Client.Lightstreamer.Subscriptions;

namespace Swan.Api.Client.Lightstreamer.Deserializers
{
    /// <summary>
    /// Untyped base of all deserializers
    /// </summary>
    internal interface IDeserializer
    {
    }

    /// <summary>
    /// Interface for deserializer class which takes LS IUpdateInfo objects and transforms
    /// them into a <see>LightstreamerMessage</see> T
    /// </summary>
    /// <typeparam name="T">Target class to deserialize into</typeparam>
    internal interface IDeserializer<T> : IDeserializer
    {
        /// <summary>
        /// Method to perform deserialization of update information into a MessageBase object
        /// </summary>
        /// <param name="serializedData">LS update info obtain from the library</param>
        /// <returns>A LightstreamerMessage object or throws an exception if something went wrong</returns>
        LightstreamerMessage<T> GetData(IUpdateInfo serializedData);
        
        /// <summary>
        /// Property to retrieve Schema
        /// </summary>
        string Schema { get; }

        /// <summary>
        /// Property to field names
        /// </summary>
        string[] FieldNames { get; }
    }
}
