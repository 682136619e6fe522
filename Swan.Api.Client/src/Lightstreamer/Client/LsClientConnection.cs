using System;
using System.Linq;
using System.Threading;
using Lightstreamer.DotNet.Client;
using Swan.Api.Client.Extensions;
using Swan.Api.Client.Instrumentation;

namespace Swan.Api.Client.Lightstreamer.Client
{
	/// <summary>
	/// An Lightstreamer Server connection that wraps Lightstreamer.DotNet.Client.LSClient.
	/// </summary>
	/// <remarks>
	/// http://www.lightstreamer.com/docs/javadoc/lightstreamer-clients/client_java_api/com/lightstreamer/client/LightstreamerClient.html
	/// </remarks>
	internal class LsClientConnection : ILsClientConnection
	{
		/// <summary>
		/// Fixed retry pause; the TimeBetweenRetryInMilliseconds and OpenConnectionRetryAttempts
		/// settings are not used in this class.
		/// </summary>
		private const int ReconnectionDelay = 3000;
		private readonly ISwanClientContext swanClientContext;
		private readonly ConnectionInfo connectionInfo;

		/// <summary>
		/// Gets the underlying Lightstreamer Server client.
		/// </summary>
		/// <value>
		/// The underlying Lightstreamer Server client.
		/// </value>
		private ILsClient Client { get; set; }

		/// <summary>
		/// Gets or sets the connection listener.
		/// </summary>
		/// <value>
		/// The connection listener.
		/// </value>
		private ILsConnectionListener ConnectionListener { get; set; }

		/// <summary>
		/// Occurs when connection is disconnected.
		/// </summary>
		public event EventHandler<LsClientDisconnectedEventArgs> Disconnected;

		/// <summary>
		/// Called when [disconnected].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="eventArgs">The instance containing the event data.</param>
		private void OnDisconnected(object sender, LsClientDisconnectedEventArgs eventArgs)
		{
			var handler = Disconnected;
			if (handler != null)
			{
				handler(this, eventArgs);
			}
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="LsClientConnection"/> class.
		/// </summary>
		/// <param name="swanClientContext">The Swan client context.</param>
		/// <param name="lsClientFactory">The Lightstreamer Server client factory.</param>
		/// <param name="clientSettings">The client settings.</param>
		/// <param name="configuration">The configuration.</param>
		/// <param name="accountOperatorId">The account operator identifier.</param>
		/// <param name="username">The username.</param>
		/// <param name="password">The password.</param>
		/// <exception cref="System.ArgumentNullException">
		/// configuration
		/// or
		/// username
		/// or
		/// password
		/// </exception>
		public LsClientConnection(ISwanClientContext swanClientContext, ILsClientFactory lsClientFactory, ClientSettings clientSettings, Swan.Api.Model.LightstreamerConfigurationDto configuration, int accountOperatorId, string username, string password)
		{
			// Empty strings are rejected the same as null for the credentials.
			if (configuration == null)
				throw new ArgumentNullException("configuration");

			if (string.IsNullOrEmpty(username))
				throw new ArgumentNullException("username");

			if (string.IsNullOrEmpty(password))
				throw new ArgumentNullException("password");

			this.swanClientContext = swanClientContext;
			connectionInfo = CreateConnectionInfo(configuration, accountOperatorId, username, password, clientSettings);
			Client = lsClientFactory.Get();
		}

		/// <summary>
		/// Creates the connection information.
		/// </summary>
		/// <param name="configuration">The configuration.</param>
		/// <param name="accountOperatorId">The account operator identifier.</param>
		/// <param name="username">The username.</param>
		/// <param name="password">The password.</param>
		/// <returns></returns>
		private static ConnectionInfo CreateConnectionInfo(Swan.Api.Model.LightstreamerConfigurationDto configuration, int accountOperatorId, string username, string password, ClientSettings clientSettings)
		{
			var connectionInfo = clientSettings.ToConnectionInfo();
			connectionInfo.PushServerUrl = configuration.Uri;

			// The login user is the account operator identifier, a '#' and the upper-cased username.
			connectionInfo.User = accountOperatorId + "#" + username.ToUpper();

			connectionInfo.Password = password;
			connectionInfo.Adapter = configuration.AdapterSet;
			
			return connectionInfo;
		}

		/// <summary>
		/// Opens this connection.
		/// </summary>
		public void Connect()
		{
			var connectionOpen = false;

			// Retries indefinitely until open, except for a failed credential check.
			while (!connectionOpen)
			{
				try
				{
					swanClientContext.Log(LoggingLevel.Information, "Opening Connection to Lightstreamer Using Server Url: {0}, User: {1}, Adapter: {2}.", connectionInfo.PushServerUrl, connectionInfo.User, connectionInfo.Adapter);

					// Unhooks the previous listener so a failed earlier attempt cannot raise
					// Disconnected again.
					if(ConnectionListener != null)
						ConnectionListener.Disconnected -= OnDisconnected;

					ConnectionListener = new LsConnectionListener(swanClientContext);
					ConnectionListener.Disconnected += OnDisconnected;

					Client.OpenConnection(connectionInfo, ConnectionListener);
					connectionOpen = true;

					swanClientContext.Log(LoggingLevel.Information, "Connection to Lightstreamer Opened.");
				}
				catch (PushUserException ex)
				{
					// Matched on exact message text; any change in the server's wording makes this
					// case retry forever.
					if (ex.Message == "User/password check failed")
					{
						// Subscribers learn the failure through the event, since Connect itself
						// returns normally.
						OnDisconnected(this, new LsClientDisconnectedEventArgs(LsClientDisconnectionState.DisconnectedUnrecoverable));
						break; // No point retrying
					}

					OpenConnectionFailed(ex);
				}
				catch (Exception ex)
				{
					OpenConnectionFailed(ex);
				}

				// A break above skips this wait because the loop is left directly.
				if (!connectionOpen)
					Thread.Sleep(ReconnectionDelay);
			}
		}

		/// <summary>
		/// Subscribes the specified table information.
		/// </summary>
		/// <param name="tableInfo">The table information.</param>
		/// <param name="tableListener">The table listener.</param>
		/// <param name="isCommand">if set to <c>true</c> [is command].</param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentNullException">
		/// tableInfo
		/// or
		/// tableListener
		/// </exception>
		public SubscribedTableKey Subscribe(SimpleTableInfo tableInfo, IHandyTableListener tableListener, bool isCommand)
		{
			if (tableInfo == null)
				throw new ArgumentNullException("tableInfo");

			if (tableListener == null)
				throw new ArgumentNullException("tableListener");

			swanClientContext.Log(LoggingLevel.Debug, "Subscribing to Group: {0}, Schema: {1}", tableInfo.Group, tableInfo.Schema);

			var key = Client.SubscribeTable(tableInfo, tableListener, isCommand);
			return key;
		}

		/// <summary>
		/// Subscribes the specified items information.
		/// </summary>
		/// <param name="itemsInfo">The items information.</param>
		/// <param name="itemsListener">The items listener.</param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentNullException">
		/// itemsInfo
		/// or
		/// itemsListener
		/// </exception>
		public SubscribedTableKey[] Subscribe(ExtendedTableInfo itemsInfo, IHandyTableListener itemsListener)
		{
			if (itemsInfo == null)
				throw new ArgumentNullException("itemsInfo");

			if (itemsListener == null)
				throw new ArgumentNullException("itemsListener");

			swanClientContext.Log(LoggingLevel.Debug, "Subscribing to Items: {0}, Schema: {1}", itemsInfo.Group, itemsInfo.Schema);

			var key = Client.SubscribeItems(itemsInfo, itemsListener);
			return key;
		}

		/// <summary>
		/// Unsubscribes the specified key.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <exception cref="System.ArgumentNullException">key</exception>
		public void Unsubscribe(SubscribedTableKey key)
		{
			if (key == null)
				throw new ArgumentNullException("key");

			swanClientContext.Log(LoggingLevel.Information, "Unsubscribing using key {0}", key);

			try
			{
				Client.UnsubscribeTable(key);
				swanClientContext.Log(LoggingLevel.Information, "Unsubscribed key {0} successfully", key);
			}
			catch (SubscrException ex)
			{
				// Failures are logged and swallowed so unsubscribing a key from an older session
				// does not throw.
				swanClientContext.Log(LoggingLevel.Warning, "Unsubscribing using key {0} caused exception {1}. This is likely due to logging in again following logging out.", key, ex);
			}
			catch (PushServerException ex)
			{
				swanClientContext.Log(LoggingLevel.Warning, "Unsubscribing using key {0} caused exception {1}. This is likely due to logging in again following logging out.", key, ex);
			}
		}

		/// <summary>
		/// Unsubscribes the specified keys.
		/// </summary>
		/// <param name="keys">The keys.</param>
		/// <exception cref="System.ArgumentNullException">keys</exception>
		public void Unsubscribe(SubscribedTableKey[] keys)
		{
			if (keys == null)
				throw new ArgumentNullException("keys");

			// A null element inside the array throws here before any unsubscribe happens.
			var keyString = string.Join(", ", keys.Select(k => k.ToString()));
			swanClientContext.Log(LoggingLevel.Information, "Unsubscribing using keys {0}", keyString);

			try
			{
				Client.UnsubscribeTables(keys);
				swanClientContext.Log(LoggingLevel.Information, "Unsubscribed keys {0} successfully", keyString);
			}
			catch (SubscrException ex)
			{
				swanClientContext.Log(LoggingLevel.Warning, "Unsubscribing using keys {0} caused exception {1}. This is likely due to logging in again following logging out.", keyString, ex);
			}
			catch (PushServerException ex)
			{
				swanClientContext.Log(LoggingLevel.Warning, "Unsubscribing using keys {0} caused exception {1}. This is likely due to logging in again following logging out.", keyString, ex);
			}
		}

		/// <summary>
		/// Called when [connection failed].
		/// </summary>
		/// <param name="ex">The ex.</param>
		private void OpenConnectionFailed(Exception ex)
		{
			// With no format placeholders, the exception is passed as a format argument and does
			// not show in the text.
			swanClientContext.Log(LoggingLevel.Warning, "Opening Connection to Lightstreamer Failed", ex);
		}
	}
}
