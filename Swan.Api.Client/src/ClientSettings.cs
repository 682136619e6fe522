using System;
using Lightstreamer.DotNet.Client;

namespace Swan.Api.Client
{
	/// <summary>
	/// <see cref="Client" /> settings.
	/// </summary>
	public class ClientSettings
	{
		/// <summary>
		/// Gets or sets the requests timeout in seconds. Default is 60 seconds.
		/// </summary>
		/// <value>The requests timeout in seconds.</value>
		public int RequestTimeoutInSeconds { get; set; }

		/// <summary>
		/// Gets the requests timeout in milliseconds.
		/// </summary>
		/// <value>The requests timeout in milliseconds.</value>
		internal int RequestTimeoutInMilliseconds
		{
			// Overflows int past roughly 2,147,483 seconds; Validate only enforces the lower bound
			// of 1.
			get { return RequestTimeoutInSeconds * 1000; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [request content compression].
		/// </summary>
		/// <value>
		///   <c>true</c> if [request content compression]; otherwise, <c>false</c>.
		/// </value>
		public bool RequestContentCompression { get; set; }

		/// <summary>
		/// Gets or sets the maximum number of collection item updates per second.
		/// </summary>
		/// <value>The maximum number of collection item updates per second.</value>
		public double CollectionMaxItemUpdatesPerSecond { get; set; }

		/// <summary>
		/// Gets or sets the maximum number of individual item updates per second.
		/// </summary>
		/// <value>The individual maximum number of item updates per second.</value>
		public double IndividualMaxItemUpdatesPerSecond { get; set; }
		
		/// <summary>
		/// Gets or sets the number of retried attempted to open Lightstreamer connection before concluding service is down.
		/// Default is 5.
		/// </summary>
		/// <value>
		/// The number of retried attempted to open Lightstreamer connection.
		/// </value>
		public int OpenConnectionRetryAttempts { get; set; }

		/// <summary>
		/// Gets or sets the time between retry in milliseconds when opening a Lightstreamer connection. Default is 3000 milliseconds.
		/// </summary>
		/// <value>
		/// The retry in milliseconds when attempting open connection.
		/// </value>
		public int TimeBetweenRetryInMilliseconds { get; set; }

		/// <summary>
		/// Forces the use of LS polling only.
		/// </summary>
		/// <value>
		///   <c>true</c> if [force polling]; otherwise, <c>false</c>.
		/// </value>
		public bool ForcePolling { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [use long polling].
		/// </summary>
		/// <value>
		///   <c>true</c> if [use long polling]; otherwise, <c>false</c>.
		/// </value>
		public bool UseLongPolling { get; set; }

		/// <summary>
		/// Gets or sets the keep alive in milliseconds.
		/// </summary>
		/// <value>
		/// The keep alive in milliseconds.
		/// </value>
		public int KeepAliveInMilliseconds { get; set; }

		/// <summary>
		/// The maximum amount of time that Lightstreamer Server and client SDK can wait without data or keepalive exchange to take place.
		/// </summary>
		/// <value>The no activity timeout in seconds.</value>
		/// <remarks>Minimum is 5 seconds. Default of 5 seconds.</remarks>
		public int NoActivityTimeoutInSeconds { get; set; }

		/// <summary>
		/// The maximum amount of time that Lightstreamer Server tries to reconnect the stream when an error occurs on the subscription and the related data flow is no longer available.
		/// </summary>
		/// <value>The reconnection timeout in seconds.</value>
		/// <remarks>Minimum is 5 seconds. Default of 5 seconds.</remarks>
		public int ReconnectionTimeoutInSeconds { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="ClientSettings"/> class.
		/// </summary>
		public ClientSettings()
		{
			// Apply defaults.
			RequestTimeoutInSeconds = 60;
			// Defaults mirror the documented ones; Validate accepts each of them, e.g. 0.0 passes
			// the ">= 0" rule for individual updates.
			CollectionMaxItemUpdatesPerSecond = 1.0;
			IndividualMaxItemUpdatesPerSecond = 0.0;
			OpenConnectionRetryAttempts = 5;
			TimeBetweenRetryInMilliseconds = 3000;
			ForcePolling = false;
			// Zero is allowed by Validate and is passed straight through as KeepaliveMillis.
			KeepAliveInMilliseconds = 0;
			// Five is the smallest value Validate accepts, so the default sits exactly at the
			// minimum.
			NoActivityTimeoutInSeconds = 5;
			ReconnectionTimeoutInSeconds = 5;
		}

		/// <summary>
		/// Builds only the timing and polling part; the caller adds server URL, user, password and
		/// adapter afterwards.
		/// </summary>
		internal ConnectionInfo ToConnectionInfo()
		{
			// Example: the default of 5 seconds gives 5000 ms streaming timeout and a 1000 ms
			// fifth used below.
			var streamingTimeoutMillis = NoActivityTimeoutInSeconds * 1000;
			// Integer division; with the minimum of 5 seconds this is exact, larger odd values
			// truncate (7 s gives 1400 ms).
			var probeTimeoutMillis = streamingTimeoutMillis/5;

			var connectionInfo = new ConnectionInfo
				{
					Polling = ForcePolling,
					KeepaliveMillis = KeepAliveInMilliseconds,
					ProbeTimeoutMillis = probeTimeoutMillis * 3,
					ProbeWarningMillis = probeTimeoutMillis * 2,
					ReconnectionTimeoutMillis = ReconnectionTimeoutInSeconds * 1000,
					StreamingTimeoutMillis = streamingTimeoutMillis,
				};

			// Only sets the idle time when long polling is requested; otherwise the library's own
			// value stays.
			if(UseLongPolling)
				connectionInfo.PollingIdleMillis = 0;

			return connectionInfo;
		}

		/// <summary>
		/// Throws ArgumentException on the first failing rule, so only one problem is reported per
		/// call.
		/// </summary>
		internal void Validate()
		{
			if (RequestTimeoutInSeconds < 1)
			{
				throw new ArgumentException("RequestTimeoutInSeconds must be greater than or equal to 1");
			}
			if (CollectionMaxItemUpdatesPerSecond < 0)
			{
				throw new ArgumentException("CollectionMaxItemUpdatesPerSecond must be greater than or equal to 0");
			}
			if (IndividualMaxItemUpdatesPerSecond < 0)
			{
				throw new ArgumentException("IndividualMaxItemUpdatesPerSecond must be greater than or equal to 0");
			}
			if (OpenConnectionRetryAttempts < 1)
			{
				throw new ArgumentException("OpenConnectionRetryAttempts must be greater than or equal to 1");
			}
			// Zero is rejected here, unlike the other ">= 0" rules.
			if (TimeBetweenRetryInMilliseconds <= 0)
			{
				throw new ArgumentException("TimeBetweenRetryInMilliseconds must be greater than 0");
			}
			if (KeepAliveInMilliseconds < 0)
			{
				throw new ArgumentException("KeepAliveInMilliseconds must be greater than or equal to 0");
			}
			if (NoActivityTimeoutInSeconds < 5)
			{
				throw new ArgumentException("NoActivityTimeoutInSeconds must be greater than or equal to 5");
			}
			if (ReconnectionTimeoutInSeconds < 5)
			{
				throw new ArgumentException("ReconnectionTimeoutInSeconds must be greater than or equal to 5");
			}
		}
	}
}
