using System;

namespace Swan.Api.Client.Lightstreamer.Client
{
	/// <summary>
	/// Event arguments for disconnections.
	/// </summary>
	internal class LsClientDisconnectedEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the state of the disconnection.
		/// </summary>
		/// <value>
		/// The state of the disconnection.
		/// </value>
		public LsClientDisconnectionState DisconnectionState { get; private set; } 

		/// <summary>
		/// Initializes a new instance of the <see cref="LsClientDisconnectedEventArgs"/> class.
		/// </summary>
		/// <param name="disconnectionState">State of the disconnection.</param>
		public LsClientDisconnectedEventArgs(LsClientDisconnectionState disconnectionState)
		{
			// Carries whether the disconnect can be recovered from; Connect raises it as
			// unrecoverable on a failed login.
			DisconnectionState = disconnectionState;
		}
	}
}
