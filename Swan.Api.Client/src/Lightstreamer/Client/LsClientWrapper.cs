using Lightstreamer.DotNet.Client;

namespace Swan.Api.Client.Lightstreamer.Client
{
	/// <summary>
	/// Wrapper class around <see cref="LSClient"/>.
	/// </summary>
	internal class LsClientWrapper : LSClient, ILsClient
	{
	}
}
