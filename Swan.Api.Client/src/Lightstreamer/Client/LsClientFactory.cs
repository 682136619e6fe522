namespace Swan.Api.Client.Lightstreamer.Client
{
	/// <summary>
	/// Factory for <see cref="ILsClient"/> instances.
	/// </summary>
	internal class LsClientFactory : ILsClientFactory
	{
		/// <summary>
		/// Creates an instance of <see cref="ILsClient"/>.
		/// </summary>
		/// <returns></returns>
		public ILsClient Get()
		{
			// A fresh client per call; nothing is pooled or reused.
			return new LsClientWrapper();
		}
	}
}
