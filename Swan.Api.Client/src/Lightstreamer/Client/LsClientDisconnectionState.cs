namespace Swan.Api.Client.Lightstreamer.Client
{
    /// <summary>
    ///  Represents the disconnected state.  This maps to three different states in the lightstreamer api
    /// Lightstreamer.DotNet.Client.ClientListener;  Types IllegalStateException, IOException, ServerException
    /// These represent different levels of recovery that can be performed.  For ServerException in particular
    /// we need to recognise that an error is unrecoverable and behave accordingly
    /// </summary>
    internal enum LsClientDisconnectionState
    {
        /// <summary>
        /// Recoverable - The client may retry to open a new session in order to recover the service using a new connection
        /// </summary>
        DisconnectedRecoverable = 0,
        
        /// <summary>
        /// Unrecoverable - The client has given up. The problem might be recoverable externally, but not by the client
        /// </summary>
        DisconnectedUnrecoverable = 1,

        /// <summary>
        /// The client stopped trying to reconnect after its allowed number of attempts
        /// </summary>
        MaximumReconnectionAttemptsReached = 2,
    }
}
