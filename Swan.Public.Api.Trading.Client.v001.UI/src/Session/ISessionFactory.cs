/*
 * Creates a Swan session for a chosen session type and lists the session types it can create.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Session
{
    using System.Collections.Generic;

    public interface ISessionFactory
    {
        Swan.Public.Api.Trading.Client.v001.Session.ISwanSession Create(SessionType sessionType);

        IList<SessionType> AvailableSessionTypes { get; }
    }
}
