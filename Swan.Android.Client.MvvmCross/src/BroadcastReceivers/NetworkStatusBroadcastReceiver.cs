/*
 * Turns Android connectivity broadcasts into NetworkStateChangedMessage publications on the
 * MvvmCross messenger. OnReceive gets the ConnectivityManager from the Context, classifies the
 * active network with GetCurrentNetworkState, and publishes the result with the receiver as
 * sender.
 */
using Android.Content;
using Android.Net;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Swan.Public.Api.Trading.Client.v001.UI.Messaging;
using Swan.Public.Api.Trading.Client.v001.UI.Services;

namespace Swan.Android.Client.MvvmCross.BroadcastReceivers
{
	[BroadcastReceiver]
	public class NetworkStatusBroadcastReceiver : BroadcastReceiver
	{
		/// <summary>
		/// Resolved from the Mvx container on every access rather than stored, so an IMvxMessenger
		/// must be registered before a broadcast arrives.
		/// </summary>
		protected IMvxMessenger Messenger { get { return Mvx.Resolve<IMvxMessenger>(); } }

		/// <summary>
		/// No active network, or one that is neither connected nor connecting, counts as
		/// Disconnected; any non-Wifi type maps to ConnectedMobileData.
		/// </summary>
		public NetworkState GetCurrentNetworkState(ConnectivityManager connectivityManager)
		{
			NetworkState networkState = NetworkState.Disconnected;
			NetworkInfo activeNetworkInfo = connectivityManager.ActiveNetworkInfo;
			if (activeNetworkInfo != null && activeNetworkInfo.IsConnectedOrConnecting)
			{
				networkState = activeNetworkInfo.Type == ConnectivityType.Wifi
					? NetworkState.ConnectedWifi
					: NetworkState.ConnectedMobileData;
			}

			return networkState;
		}

		public override void OnReceive(Context context, Intent intent)
		{
			var connectivityManager = (ConnectivityManager)context.GetSystemService(Context.ConnectivityService);
			NetworkState networkState = GetCurrentNetworkState(connectivityManager);

			// A message is published on every broadcast, even when the state equals the last one,
			// because no previous state is kept.
			var message = new NetworkStateChangedMessage(this, networkState);
			Messenger.Publish(message);
		}
	}
}
