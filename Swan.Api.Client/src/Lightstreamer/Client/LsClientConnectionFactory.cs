namespace Swan.Api.Client.Lightstreamer.Client
{
	/// <summary>
	/// Factory for <see cref="LsClientConnection"/> instances.
	/// </summary>
	internal class LsClientConnectionFactory : ILsClientConnectionFactory
	{
		private readonly ISwanClientContext swanClientContext;
		private readonly ClientSettings clientSettings;

		/// <summary>
		/// Initializes a new instance of the <see cref="LsClientConnectionFactory"/> class.
		/// </summary>
		public LsClientConnectionFactory(ISwanClientContext swanClientContext, ClientSettings clientSettings)
		{
			this.swanClientContext = swanClientContext;
			this.clientSettings = clientSettings;
		}

		/// <summary>
		/// Creates a new <see cref="LsClientConnection"/>.
		/// </summary>
		/// <param name="configuration">The configuration.</param>
		/// <param name="accountOperatorId">The account operator identifier.</param>
		/// <param name="username">The username.</param>
		/// <param name="password">The password.</param>
		/// <returns>An instanciated <see cref="LsClientConnection"/> instance.</returns>
		public ILsClientConnection Get(Swan.Api.Model.LightstreamerConfigurationDto configuration, int accountOperatorId, string username, string password)
		{
			// Each connection gets its own new underlying client, sharing only the context and
			// settings.
			return new LsClientConnection(swanClientContext, new LsClientFactory(), clientSettings, configuration, accountOperatorId, username, password);
		}
	}
}
