/*
 * Tracks login state for each session type and turns the session's connection events into the
 * app's session states. Session builds and subscribes a session lazily; its connection events pass
 * through SessionOnConnectionStateChanged to SetState, which computes the next state under the
 * lock and raises events after releasing it. LogoutSynchronously drops and disposes the session,
 * forces LoggedOut and navigates to login. Both dictionaries are only touched under one lock
 * object.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Session
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Swan.Api.Client.Instrumentation;
    using Swan.Public.Api.Trading.Client.v001.Session;
    using Swan.Public.Api.Trading.Client.v001.UI.Services;
    using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;
    using Swan.Public.Api.Trading.Model.v001;

    /// <summary>
    /// Keeps one session and one state per session type; Session, State and the events are those
    /// of the current SessionType. A session is created on first use and dropped on logout.
    /// The session reports only Connected and Disconnected: Disconnected after Connected means the
    /// stream was lost and is being reconnected (Reconnecting); before any Connected it means the
    /// login failed on the stream (Disconnected).
    /// </summary>
    public class SessionManager : ServiceBase, ISessionManager
    {
        /// <summary>
        /// Guards both dictionaries; StateChanged and Reconnected are raised only after it is
        /// released.
        /// </summary>
        readonly object _instanceLocker = new object();
        readonly ISessionFactory _sessionFactory;
        readonly Dictionary<SessionType, ISwanSession> _sessions = new Dictionary<SessionType, ISwanSession>();
        /// <summary>
        /// A type with no entry reads as LoggedOut (see GetState).
        /// </summary>
        readonly Dictionary<SessionType, SessionManagementState> _states = new Dictionary<SessionType, SessionManagementState>();

        public SessionManager(ISessionFactory sessionFactory, ILogging logging) : base(logging)
        {
            _sessionFactory = sessionFactory;
        }

        public event EventHandler<SessionManagementStateChangedEventArgs> StateChanged;

        public event EventHandler Reconnected;

        public IList<SessionType> AvailableSessionTypes
        {
            get
            {
                return _sessionFactory.AvailableSessionTypes;
            }
        }

        /// <summary>
        /// Setting this creates no session and raises no event; Session and State simply follow the
        /// new type on their next read.
        /// </summary>
        public SessionType SessionType { get; set; }

        public ISwanSession Session
        {
            get
            {
                lock (_instanceLocker)
                {
                    ISwanSession session;
                    // Creation and subscription happen under the lock, so two callers racing on
                    // the same type share one session and one handler.
                    if (!_sessions.TryGetValue(SessionType, out session))
                    {
                        session = _sessionFactory.Create(SessionType);
                        session.ConnectionStateChanged += SessionOnConnectionStateChanged;
                        _sessions[SessionType] = session;
                    }
                    return session;
                }
            }
        }

        public SessionManagementState State
        {
            get
            {
                lock (_instanceLocker)
                {
                    return GetState(SessionType);
                }
            }
        }

        /// <summary>
        /// Logged in: connected, or reconnecting after a lost stream.
        /// </summary>
        public bool IsSessionConnected
        {
            get
            {
                // State is read once so both comparisons see the same value.
                var state = State;
                return state == SessionManagementState.Connected || state == SessionManagementState.Reconnecting;
            }
        }

        public bool IsSessionReconnecting
        {
            get
            {
                return State == SessionManagementState.Reconnecting;
            }
        }

        public ConfigurationDto Configuration
        {
            get
            {
                return Session.Configuration;
            }
        }

        public void Logout()
        {
            // The returned task is discarded, so the caller neither waits for the logout nor sees
            // its exceptions.
            Task.Factory.StartNew(LogoutSynchronously);
        }

        /// <summary>
        /// Disposing the session logs it out of the server and raises its SessionDisposing; then
        /// the login screen is shown.
        /// </summary>
        public void LogoutSynchronously()
        {
            SessionType sessionType;
            ISwanSession session;
            lock (_instanceLocker)
            {
                sessionType = SessionType;
                if (_sessions.TryGetValue(sessionType, out session))
                {
                    // Removed under the lock, so connection events arriving from now on find no
                    // entry and are ignored.
                    _sessions.Remove(sessionType);
                }
            }

            if (session != null)
            {
                session.ConnectionStateChanged -= SessionOnConnectionStateChanged;
                session.Dispose();
            }

            // Forced to LoggedOut whatever the previous state; StateChanged fires only if that
            // differs and sessionType is still the current type.
            SetState(sessionType, state => SessionManagementState.LoggedOut);

            ShowViewModel<LoginViewModel>();
        }

        SessionManagementState GetState(SessionType sessionType)
        {
            SessionManagementState state;
            return _states.TryGetValue(sessionType, out state) ? state : SessionManagementState.LoggedOut;
        }

        void SessionOnConnectionStateChanged(object sender, ConnectionStateChangedEventArgs connectionStateChangedEventArgs)
        {
            SessionType sessionType;
            lock (_instanceLocker)
            {
                // Events of a session already dropped by logout are ignored.
                var entry = _sessions.FirstOrDefault(s => s.Value == sender);
                // FirstOrDefault on a dictionary yields a default pair with a null Value when no
                // session matches, which is how an unknown sender is detected.
                if (entry.Value == null)
                {
                    return;
                }
                sessionType = entry.Key;
            }

            // SetState re-reads the state under its own lock, so the move is computed from the
            // latest value rather than one read here.
            SetState(sessionType, state => GetNextState(state, connectionStateChangedEventArgs.ConnectionState));
        }

        static SessionManagementState GetNextState(SessionManagementState state, ConnectionState connectionState)
        {
            switch (connectionState)
            {
                case ConnectionState.Connected:
                    return SessionManagementState.Connected;
                case ConnectionState.Disconnected:
                    // Example: Connected then Disconnected gives Reconnecting; a second
                    // Disconnected stays Reconnecting; LoggedOut then Disconnected gives
                    // Disconnected.
                    return state == SessionManagementState.Connected || state == SessionManagementState.Reconnecting
                        ? SessionManagementState.Reconnecting
                        : SessionManagementState.Disconnected;
                default:
                    // Any other connection state maps to LoggedOut.
                    return SessionManagementState.LoggedOut;
            }
        }

        /// <summary>
        /// Moves the session type's state; a move of the current type raises StateChanged, and
        /// Reconnecting to Connected also raises Reconnected.
        /// </summary>
        void SetState(SessionType sessionType, Func<SessionManagementState, SessionManagementState> getNextState)
        {
            SessionManagementState previousState;
            SessionManagementState state;
            lock (_instanceLocker)
            {
                previousState = GetState(sessionType);
                state = getNextState(previousState);
                _states[sessionType] = state;
            }

            // Unchanged states raise nothing, and a non-current type's state is stored silently;
            // later switching SessionType does not replay it.
            if (state == previousState || sessionType != SessionType)
            {
                return;
            }

            Log("Session state changed from {0} to {1}.", previousState, state);

            var stateChanged = StateChanged;
            if (stateChanged != null) stateChanged(this, new SessionManagementStateChangedEventArgs(state));

            // Only the move from Reconnecting counts as a reconnect; Disconnected to Connected
            // raises StateChanged alone.
            if (previousState == SessionManagementState.Reconnecting && state == SessionManagementState.Connected)
            {
                var reconnected = Reconnected;
                if (reconnected != null) reconnected(this, EventArgs.Empty);
            }
        }
    }
}
