/*
 * Runs work in the background and reports the result to a success callback or an
 * AggregateException to an error callback, with cancellation, shared exception handling and an
 * event raised for handled task exceptions.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using System;
    using Cirrious.MvvmCross.ViewModels;

    public interface IAsyncService
    {
        /// <summary>
        /// Every parameter after messageSender is optional: the callbacks and progress message
        /// default to null, and preExecuteSleep defaults to zero.
        /// </summary>
        void RunAsyncTask<TReturn>(Func<TReturn> execute,
            MvxViewModel messageSender,
            Action<TReturn> onSuccess = null,
            Action<AggregateException> onError = null,
            string progressMessage = null, 
            int preExecuteSleep = 0);

        void CancelTasks();

        void HandleAsyncExceptions(AggregateException exception);

        bool HandleCommonAuthExceptions(Exception ex);

        bool HandleCommonExceptions(Exception ex);

        event EventHandler<AsyncTaskExceptionEventArgs> AsyncTaskExceptionHandled;
    }
}
