/*
 * Owns the current Swan session: the available and selected session types, the management state
 * and its change event, connected and reconnecting flags, configuration, logout and a reconnected
 * event.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Session
{
    using System;
    using System.Collections.Generic;
    using Model.v001;
    using Swan.Public.Api.Trading.Client.v001.Session;

    public interface ISessionManager
    {
        IList<SessionType> AvailableSessionTypes { get; }

        SessionType SessionType { get; set; }

        ISwanSession Session { get; }

        SessionManagementState State { get; }

        event EventHandler<SessionManagementStateChangedEventArgs> StateChanged;

        bool IsSessionConnected { get; }

        bool IsSessionReconnecting { get; }

        ConfigurationDto Configuration { get; }

        void Logout();

        void LogoutSynchronously();

        event EventHandler Reconnected;
    }
}
