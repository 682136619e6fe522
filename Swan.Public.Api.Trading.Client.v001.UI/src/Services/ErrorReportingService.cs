/*
 * Keeps the most recent client errors in memory and mirrors them to SessionErrors.json, so they
 * survive restarts until ClientService reports and clears them. Errors arrive through StoreError
 * directly or as UnhandledExceptionMessages published on the MvvmCross messenger. Each store
 * rewrites the whole file, and Errors hands out a copy.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Cirrious.MvvmCross.Plugins.File;
    using Cirrious.MvvmCross.Plugins.Messenger;
    using Swan.Api.Client.Exceptions;
    using Swan.Api.Client.Instrumentation;
    using Swan.Public.Api.Trading.Client.v001.Session;
    using Swan.Public.Api.Trading.Client.v001.UI.Extensions;
    using Swan.Public.Api.Trading.Client.v001.UI.Messaging;


    public class ErrorReportingService : ServiceBase, IErrorReportingService
    {
        /// <summary>
        /// Cap on retained errors; loading and storing both drop the oldest entries first to stay
        /// within it.
        /// </summary>
        const int MaxNoOfErrors = 3;
        const string SessionErrorsFilePath = "SessionErrors.json";

        readonly IMvxFileStore _fileStore;
        readonly List<SessionError> _sessionErrors;
        /// <summary>
        /// Held in a field so the subscription token stays referenced for as long as this service
        /// is.
        /// </summary>
        readonly MvxSubscriptionToken _unhandledExceptionSubscription;

        public ErrorReportingService(IMvxMessenger messenger, IMvxFileStore fileStore, ILogging logging)
            : base(logging)
        {
            _fileStore = fileStore;
            _sessionErrors = new List<SessionError>();
            // _sessionErrors must exist before LoadErrors runs, because a failed load calls
            // StoreError, which appends to it.
            _sessionErrors.AddRange(LoadErrors());
            _unhandledExceptionSubscription = 
                messenger.Subscribe<UnhandledExceptionMessage>(UnhandledExceptionMessageReceived);
        }

        void UnhandledExceptionMessageReceived(UnhandledExceptionMessage unhandledExceptionMessage)
        {
            var sessionError = new SessionError(
                unhandledExceptionMessage.State,
                unhandledExceptionMessage.Exception,
                unhandledExceptionMessage.Trace);

            StoreError(sessionError);
        }

        List<SessionError> LoadErrors()
        {
            var errors = new List<SessionError>();
            try
            {
                string stringData;

                if (_fileStore.Exists(SessionErrorsFilePath)
                    && _fileStore.TryReadTextFile(SessionErrorsFilePath, out stringData))
                {
                    errors = stringData.FromJson<List<SessionError>>() ?? new List<SessionError>();

                    // Example: a file holding five errors is trimmed to its last three.
                    while (errors.Count > MaxNoOfErrors)
                    {
                        errors.RemoveAt(0);
                    }
                }
            }
            catch (Exception ex)
            {
                // An unreadable or invalid file is deleted, and the failure itself becomes the
                // only stored error, written to a fresh file.
                _fileStore.DeleteFile(SessionErrorsFilePath);
                StoreError(null, ex);
            }

            return errors;
        }

        public void StoreError(object state, Exception ex)
        {
            var authenticationException = ex as AuthenticationException;
            if (authenticationException != null && authenticationException.ApiErrors != null)
            {
                // Authentication failures carrying an API error with code 4 are not stored at all.
                if (authenticationException.ApiErrors.Any(e => e.Code == 4)) // Else we don't need this
                {
                    return;
                }
            }

            var sessionError = new SessionError(state, ex, null);
            StoreError(sessionError);
        }

        void StoreError(SessionError sessionError)
        {
            // Removes the oldest entries until at most two remain, so after the Add there are at
            // most three; for example, with three stored, the first is dropped and the new one
            // appended.
            while (_sessionErrors.Count > MaxNoOfErrors - 1)
            {
                _sessionErrors.RemoveAt(0);
            }
            _sessionErrors.Add(sessionError);

            var json = _sessionErrors.ToJson();
            _fileStore.WriteFile(SessionErrorsFilePath, json);
        }
        
        public void ClearErrors()
        {
            _fileStore.DeleteFile(SessionErrorsFilePath);
            _sessionErrors.Clear();
        }
        
        public IList<SessionError> Errors
        {
            get
            {
                // ToArray returns a snapshot, so callers cannot change the stored list, and the
                // array does not reflect later stores or clears.
                return _sessionErrors.ToArray();
            }
        }
    }
}
