/*
 * Two plain data holders. The first is an EventArgs that wraps an exception. The second describes
 * a unit of background work: an identifier, the function to run, callbacks for its result or for
 * an AggregateException, a view model acting as message sender, a progress text and a pre-execute
 * sleep value. Nothing here runs the work, and each value is set once in the constructor.
 */
using System;
using Cirrious.MvvmCross.ViewModels;

namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    public class AsyncTaskExceptionEventArgs : EventArgs
    {
        public AsyncTaskExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    public class AsyncTask<TReturn>
    {
        public AsyncTask(int identifier, Func<TReturn> execute, Action<TReturn> onSuccess, Action<AggregateException> onError,
                         MvxViewModel messageSender, string progressMessage, int preExecuteSleep)
        {
            Identifier = identifier;
            Execute = execute;
            OnSuccess = onSuccess;
            OnError = onError;
            MessageSender = messageSender;
            ProgressMessage = progressMessage;
            PreExecuteSleep = preExecuteSleep;
        }

        public int Identifier { get; private set; }

        public Func<TReturn> Execute { get; private set; }

        public Action<TReturn> OnSuccess { get; private set; }

        public Action<AggregateException> OnError { get; private set; }

        public MvxViewModel MessageSender { get; private set; }

        public string ProgressMessage { get; private set; }

        public int PreExecuteSleep { get; private set; }
    }
}
