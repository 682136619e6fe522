/*
 * Runs caller-supplied work on thread-pool threads and passes the outcome back through callbacks
 * or a shared exception policy. RunAsyncTask numbers each job, packs its delegates and options
 * into an AsyncTask, and queues ExecuteAsyncTask. ExecuteAsyncTask shows an optional progress
 * dialogue, optionally sleeps, runs the work, and hands the result or a wrapped exception to
 * InvokeOnMainThread. Exceptions with no onError callback go through HandleAsyncExceptions, which
 * maps authentication, service and network failures to localised error messages and raises
 * AsyncTaskExceptionHandled for each.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using System;
    using System.Net;
    using System.Threading;

    using Cirrious.MvvmCross.ViewModels;

    using Swan.Api.Client.Exceptions;
    using Swan.Api.Client.Instrumentation;

    public class AsyncService : ServiceBase, IAsyncService
    {
        readonly ITextService _textService;
        readonly IMessengerService _messengerService;
        readonly IErrorReportingService _errorReportingService;

        /// <summary>
        /// Static, so identifiers are unique across all AsyncService instances; they are used only
        /// to tag performance log lines.
        /// </summary>
        static int _asyncTaskIdentifier;

        public AsyncService(
            ITextService textService, 
            IMessengerService messengerService, 
            IErrorReportingService errorReportingService,
            ILogging logging)
            : base(logging)
        {
            _textService = textService;
            _messengerService = messengerService;
            _errorReportingService = errorReportingService;
        }
        
        public void RunAsyncTask<TReturn>(
            Func<TReturn> execute, 
            MvxViewModel messageSender,
            Action<TReturn> onSuccess = null,
            Action<AggregateException> onError = null, 
            string progressMessage = null,
            int preExecuteSleep = 0)
        {
            // Interlocked.Increment keeps ids distinct when several threads start tasks at once;
            // the first task gets 1.
            var currentAsyncTaskIdentifier = Interlocked.Increment(ref _asyncTaskIdentifier);
            var asyncTask = new AsyncTask<TReturn>(
                currentAsyncTaskIdentifier, 
                execute, 
                onSuccess, onError, 
                messageSender,
                progressMessage, 
                preExecuteSleep);

            // Returns immediately; ExecuteAsyncTask<TReturn> later runs on a pool thread with
            // asyncTask as its state object.
            ThreadPool.QueueUserWorkItem(ExecuteAsyncTask<TReturn>, asyncTask);
        }
        
        /// <summary>
        /// state must be the AsyncTask&lt;TReturn&gt; queued by RunAsyncTask with the same TReturn,
        /// or the cast below throws.
        /// </summary>
        void ExecuteAsyncTask<TReturn>(object state)
        {
            var asyncTask = (AsyncTask<TReturn>)state;

            PerformanceReporter.Reporter.Log("Task {0}: Started", asyncTask.Identifier);

            // A null or empty message means no dialogue is shown and, at the end, none is hidden.
            var hasProgressMessage = string.IsNullOrEmpty(asyncTask.ProgressMessage) == false;
            if (hasProgressMessage)
            {
                _messengerService.RequestShowProgressDialogue(asyncTask.MessageSender, asyncTask.ProgressMessage);
            }

            // A zero or negative PreExecuteSleep skips the delay; otherwise the pool thread is
            // blocked for that many milliseconds before the work starts.
            if (asyncTask.PreExecuteSleep > 0)
            {
                Thread.Sleep(asyncTask.PreExecuteSleep);
            }

            PerformanceReporter.Reporter.Log("Task {0}: About to excecute Action", asyncTask.Identifier);

            try
            {
                var result = asyncTask.Execute();
                PerformanceReporter.Reporter.Log(
                    "Task {0}: Action excecution complete. About to excecute onSuccess Action on main thread",
                    asyncTask.Identifier);

                // ReSharper disable once ImplicitlyCapturedClosure
                if (asyncTask.OnSuccess != null)
                {
                    // Only the success callback is marshalled; the work itself has already
                    // finished on the pool thread, and the lambda captures its result.
                    InvokeOnMainThread(
                        () =>
                            {
                                asyncTask.OnSuccess(result);
                            });
                }
            }
            catch (Exception exception)
            {
                PerformanceReporter.Reporter.Log("Task {0}: Exception thrown. Handling", asyncTask.Identifier);

                // Strange issue with unhandled exceptions inside Android press events causing a crash
                _errorReportingService.StoreError(this, exception);

                // The single exception is wrapped so onError and HandleAsyncExceptions both
                // receive the same AggregateException shape; it has already been stored with the
                // error reporting service, whichever path runs next.
                var aggregateException = new AggregateException(exception);
                // With no onError callback, the shared policy runs directly on this pool thread
                // rather than through InvokeOnMainThread.
                if (asyncTask.OnError == null)
                {
                    HandleAsyncExceptions(aggregateException);
                }
                else
                {
                    InvokeOnMainThread(() => asyncTask.OnError(aggregateException));
                }
            }

            // Reached after both success and handled failure, so a shown dialogue is asked to
            // close unless something in the try or catch paths throws out of this method.
            if (hasProgressMessage)
            {
                _messengerService.RequestHideProgressDialogue(asyncTask.MessageSender);
            }

            PerformanceReporter.Reporter.Log("Task {0}: Complete.", asyncTask.Identifier);
        }

        public void CancelTasks()
        {
        }

        public void HandleAsyncExceptions(AggregateException exception)
        {
            // Flatten unwraps nested AggregateExceptions so each leaf exception reaches
            // HandleCommonAuthExceptions. That chain returns true for every exception, so Handle
            // never rethrows.
            exception.Flatten().Handle(HandleCommonAuthExceptions);
        }

        public bool HandleCommonAuthExceptions(Exception ex)
        {
            Log("HandleCommonAuthExceptions", ex);

            // Authentication and authorization failures get a message keyed by the exception type
            // name and skip the generic checks.
            if (ex is AuthenticationException || ex is AuthorizationException)
            {
                _messengerService.PublishClientExceptionMessage(ex);
                OnAsyncTaskExceptionHandled(ex);

                return true;
            }

            // Any other exception falls through to HandleCommonExceptions, which also returns true
            // in every branch.
            return HandleCommonExceptions(ex);
        }

        public bool HandleCommonExceptions(Exception ex)
        { 
            Log("HandleCommonExceptions", ex);

            // Service unavailable and timeout failures are likewise looked up by their type name
            // in the client exception texts.
            if (ex is ServiceUnavailableException)
            {
                _messengerService.PublishClientExceptionMessage(ex);
                OnAsyncTaskExceptionHandled(ex);

                return true;
            }

            if (ex is ServiceTimeoutException)
            {
                _messengerService.PublishClientExceptionMessage(ex);
                OnAsyncTaskExceptionHandled(ex);

                return true;
            }

            var clientException = ex as ClientException;
            if (clientException != null)
            {
                // The text key is the prefix plus the status code's string form, so each status
                // code needs its own entry.
                _messengerService.PublishClientExceptionMessage("ClientExceptionHttpStatusCode" + clientException.StatusCode);
                OnAsyncTaskExceptionHandled(ex);

                return true;
            }

            var webException = ex as WebException;
            if (webException != null)
            {
                // WebExceptionStatus is an enum, so a timeout yields the key
                // "WebExceptionStatusTimeout".
                _messengerService.PublishClientExceptionMessage("WebExceptionStatus" + webException.Status);
                OnAsyncTaskExceptionHandled(ex);

                return true;
            }

            // This is the fallback for every other exception. The localised "UnhandledException"
            // prefix plus the raw exception message is published directly rather than looked up by
            // key.
            _messengerService.PublishErrorMessage(_textService.SharedTextSource.GetText(@"UnhandledException") + " " + ex.Message);
            OnAsyncTaskExceptionHandled(ex);

            return true;
        }

        /// <summary>
        /// Occurs after AsyncTaskFaulted's handling process has been completed
        /// <remarks>Notify view that escalation has been attempted, so the view can revert to the previous view</remarks>
        /// </summary>
        public event EventHandler<AsyncTaskExceptionEventArgs> AsyncTaskExceptionHandled;

        void OnAsyncTaskExceptionHandled(Exception ex)
        {
            // Copying the delegate first means a subscriber removed on another thread between the
            // null check and the call cannot cause a null invocation.
            var handler = AsyncTaskExceptionHandled;
            if (handler != null)
            {
                handler(this, new AsyncTaskExceptionEventArgs(ex));
            }
        }
    }
}
