/*
 * Two ways for a view model to run background work with progress text and exception handling: a
 * load task that passes its result to a setter, and a general task with an optional success
 * callback.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base
{
    using System;
    using Cirrious.MvvmCross.Localization;

    public interface IAsyncClientServiceViewModel
    {
        /// <summary>
        /// closeOnException defaults to true here but to false on RunAsyncTask; both use
        /// ProgressMessage as the default progress key.
        /// </summary>
        void RunAsyncLoadTask<TLoad>(
            Func<TLoad> load,
            Action<TLoad> set,
            Action<AggregateException> exceptionHandler = null,
            string progressTextKey = "ProgressMessage",
            IMvxLanguageBinder textSource = null,
            bool suppressProgressIndicator = false,
            bool closeOnException = true);

        void RunAsyncTask<TReturn>(Func<TReturn> work,
            Action<TReturn> onSuccess = null,
            Action<AggregateException> exceptionHandler = null,
            string progressTextKey = "ProgressMessage",
            IMvxLanguageBinder textSource = null,
            bool suppressProgressIndicator = false,
            bool closeOnException = false);
    }
}
