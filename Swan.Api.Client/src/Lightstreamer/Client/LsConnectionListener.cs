using System;
using Lightstreamer.DotNet.Client;
using Swan.Api.Client.Instrumentation;

namespace Swan.Api.Client.Lightstreamer.Client
{
	/// <summary>
	/// Listens to one Lightstreamer connection and raises <see cref="Disconnected"/> when it is lost
	/// (recoverable) or when the server gives it up (unrecoverable).
	/// </summary>
	internal class LsConnectionListener : ILsConnectionListener
	{
		private readonly ISwanClientContext swanClientContext;

		/// <summary>
		/// Occurs when the connection is lost.
		/// </summary>
		public event EventHandler<LsClientDisconnectedEventArgs> Disconnected;

		/// <summary>
		/// Initializes a new instance of the <see cref="LsConnectionListener"/> class.
		/// </summary>
		/// <param name="swanClientContext">The Swan client context.</param>
		public LsConnectionListener(ISwanClientContext swanClientContext)
		{
			this.swanClientContext = swanClientContext;
		}

		/// <summary>
		/// The server ended the session; <see cref="OnClose"/> follows.
		/// </summary>
		public void OnEnd(int cause)
		{
			swanClientContext.Log(LoggingLevel.Information, "Lightstreamer session ended by the server, cause {0}.", cause);
		}

		/// <summary>
		/// The connection was lost: a new one may be opened.
		/// </summary>
		public void OnClose()
		{
			swanClientContext.Log(LoggingLevel.Warning, "Lightstreamer connection closed.");
			OnDisconnected(LsClientDisconnectionState.DisconnectedRecoverable);
		}

		/// <summary>
		/// The server failed the session: the client gives it up.
		/// </summary>
		public void OnFailure(PushServerException e)
		{
			swanClientContext.Log(LoggingLevel.Error, "Lightstreamer connection failed.", e);
			OnDisconnected(LsClientDisconnectionState.DisconnectedUnrecoverable);
		}

		private void OnDisconnected(LsClientDisconnectionState disconnectionState)
		{
			var handler = Disconnected;
			if (handler != null)
			{
				handler(this, new LsClientDisconnectedEventArgs(disconnectionState));
			}
		}
	}
}
