/*
 * Stores exceptions together with a state object, exposes them as a list of SessionError and can
 * clear that list.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using System;
    using System.Collections.Generic;
    using Swan.Public.Api.Trading.Client.v001.Session;

    public interface IErrorReportingService
    {
        void StoreError(object state, Exception ex);

        void ClearErrors();

        IList<SessionError> Errors { get; }
    }
}
