// Stand-in for the exceptions of the Lightstreamer .NET client library
// (Lightstreamer.DotNet.Client.PushUserException, PushServerException, SubscrException).
using System;

namespace Lightstreamer.DotNet.Client
{
    /// <summary>The server refused the user's credentials (message "User/password check failed").</summary>
    public class PushUserException : Exception
    {
        public PushUserException(string message) : base(message) { }
    }

    /// <summary>The server answered with an error, or could not be reached.</summary>
    public class PushServerException : Exception
    {
        public PushServerException(string message, Exception inner = null) : base(message, inner) { }
    }

    /// <summary>A subscribe or unsubscribe request was refused.</summary>
    public class SubscrException : Exception
    {
        public SubscrException(string message) : base(message) { }
    }
}
