// Stand-in for Lightstreamer.DotNet.Client.ConnectionInfo of the Lightstreamer .NET client library:
// where and as whom to open a stream session. Only the members Swan.Api.Client sets.
namespace Lightstreamer.DotNet.Client
{
    public class ConnectionInfo
    {
        /// <summary>Base URL of the push server, e.g. "http://127.0.0.1:5080".</summary>
        public string PushServerUrl { get; set; }
        public string Adapter { get; set; }
        public string User { get; set; }
        public string Password { get; set; }

        // Transport tuning: kept for the caller, the stand-in streams over one plain HTTP response.
        public bool Polling { get; set; }
        public long KeepaliveMillis { get; set; }
        public long ProbeTimeoutMillis { get; set; }
        public long ProbeWarningMillis { get; set; }
        public long ReconnectionTimeoutMillis { get; set; }
        public long StreamingTimeoutMillis { get; set; }
        public long PollingIdleMillis { get; set; }
    }
}
