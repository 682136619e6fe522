// Stand-in for Mono.Android: Android.Net (Uri, ConnectivityManager, NetworkInfo, ConnectivityType).
using System.Net.NetworkInformation;

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string uriString;

        private Uri(string uriString)
        {
            this.uriString = uriString;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public override string ToString()
        {
            return uriString;
        }
    }

    public enum ConnectivityType
    {
        Wifi = 1,
        Ethernet = 9
    }

    public class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo(ConnectivityType type, bool isConnectedOrConnecting)
        {
            Type = type;
            IsConnectedOrConnecting = isConnectedOrConnecting;
        }

        public ConnectivityType Type { get; private set; }

        public bool IsConnectedOrConnecting { get; private set; }
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        internal ConnectivityManager()
        {
        }

        /// <summary>
        /// The stand-in device is the host machine: it has a (wired) network while any of the
        /// host's network interfaces is up, and none otherwise.
        /// </summary>
        public NetworkInfo ActiveNetworkInfo
        {
            get
            {
                return NetworkInterface.GetIsNetworkAvailable()
                    ? new NetworkInfo(ConnectivityType.Ethernet, true)
                    : null;
            }
        }
    }
}
