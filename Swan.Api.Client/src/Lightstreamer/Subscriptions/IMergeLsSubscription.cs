namespace Swan.Api.Client.Lightstreamer.Subscriptions
{
    /// <summary>
    /// A typed subscription to a MERGE group whose item set can change (see StructureUpdated)
    /// </summary>
    /// <typeparam name="T">Type of the items built from the stream</typeparam>
    internal interface IMergeLsSubscription<T> : ILsSubscription<T>
    {
    }
}
