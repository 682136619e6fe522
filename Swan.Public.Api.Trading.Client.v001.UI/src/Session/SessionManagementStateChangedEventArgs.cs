namespace Swan.Public.Api.Trading.Client.v001.UI.Session
{
    using System;

    /// <summary>
    /// Carries the state the session manager has just moved to.
    /// </summary>
    public class SessionManagementStateChangedEventArgs : EventArgs
    {
        public SessionManagementStateChangedEventArgs(SessionManagementState currentState)
        {
            CurrentState = currentState;
        }

        public SessionManagementState CurrentState { get; private set; }
    }
}
