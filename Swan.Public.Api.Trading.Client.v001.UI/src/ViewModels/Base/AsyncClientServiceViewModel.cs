/*
 * Base for view models that run client calls in the background. RunAsyncTask picks an error
 * handler and a localized progress message, then hands the work to the async service.
 * RunAsyncLoadTask and TryLoadAsync are load-oriented wrappers over it. LoadModel turns not-found
 * exceptions for markets, trades and orders into either closing the screen or publishing an error
 * message.
 */
using System;
using Cirrious.MvvmCross.Localization;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.Orders;
using Swan.Public.Api.Trading.Client.v001.Trades;
using Swan.Public.Api.Trading.Client.v001.UI.Services;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base
{
    public abstract class AsyncClientServiceViewModel :
        ClientServiceViewModel,
        IAsyncClientServiceViewModel
    {
        /// <summary>
        /// Try-pattern getter used by TryLoadAsync to return a value already at hand without a
        /// background load.
        /// </summary>
        protected delegate bool TryFunc<T>(out T output);

        protected AsyncClientServiceViewModel(IViewModelService viewModelService)
            : base(viewModelService)
        {
        }

        /// <summary>
        /// Same as RunAsyncTask, except that closeOnException defaults to true, so a failed load
        /// closes the screen unless told otherwise.
        /// </summary>
        public void RunAsyncLoadTask<TLoad>(
            Func<TLoad> load,
            Action<TLoad> set,
            Action<AggregateException> exceptionHandler = null,
            string progressTextKey = "ProgressMessage",
            IMvxLanguageBinder textSource = null,
            bool suppressProgressIndicator = false,
            bool closeOnException = true)
        {
            RunAsyncTask(load, set, exceptionHandler, progressTextKey, textSource, suppressProgressIndicator, closeOnException);
        }

        public void RunAsyncTask<TReturn>(
            Func<TReturn> work,
            Action<TReturn> onSuccess = null,
            Action<AggregateException> exceptionHandler = null,
            string progressTextKey = "ProgressMessage",
            IMvxLanguageBinder textSource = null,
            bool suppressProgressIndicator = false,
            bool closeOnException = false)
        {
            // An explicit handler always wins. Otherwise closeOnException chooses between two
            // outcomes: a handler that reports through the async service and then closes the
            // screen, or null, which is passed on as is.
            exceptionHandler = exceptionHandler ?? (closeOnException
                ? exception =>
                    {
                        ViewModelService.AsyncService.HandleAsyncExceptions(exception);
                        Close(string.Empty);
                    }
                : exceptionHandler);

            string progressMessage = null;

            // When the indicator is suppressed, progressMessage stays null and no text source is
            // read. Otherwise the key, by default ProgressMessage, is looked up in this view
            // model's own text source unless another source is given.
            if (!suppressProgressIndicator)
            {
                textSource = textSource ?? TextSource;
                progressMessage = textSource.GetText(progressTextKey);
            }

            ViewModelService.AsyncService.RunAsyncTask(work, this, onSuccess, exceptionHandler, progressMessage);
        }

        protected void TryLoadAsync<T>(
            Func<T> load,
            TryFunc<T> tryGet,
            Action<T> set,
            string progressTextKey = "ProgressMessage",
            IMvxLanguageBinder textSource = null,
            bool closeOnException = true,
            Action<AggregateException> exceptionHandler = null)
        {
            T output;

            // A value that tryGet already has is set at once on the calling thread, with no
            // progress indicator. Only a miss starts a background load.
            if (tryGet(out output))
            {
                set(output);
            }
            else
            {
                RunAsyncLoadTask(
                    load,
                    set,
                    exceptionHandler,
                    progressTextKey: progressTextKey,
                    textSource: textSource,
                    suppressProgressIndicator: false,
                    closeOnException: closeOnException
                );
            }
        }

        /// <summary>
        /// Runs load on the calling thread. On a market, trade or order not-found exception, it
        /// either closes with a matching message or, when closeOnError is false, only publishes
        /// that message; it then returns default(T). Other exceptions propagate.
        /// </summary>
        protected T LoadModel<T>(Func<T> load, bool closeOnError = true)
        {
            try
            {
                return load();
            }
            catch (MarketNotFoundException)
            {
                if (closeOnError)
                {
                    MarketRemoved();
                }
                else
                {
                    PublishErrorMessage(SharedTextSource.GetText("ErrorMarketRemoved"));
                }
            }
            catch (TradeNotFoundException)
            {
                if (closeOnError)
                {
                    TradeClosed();
                }
                else
                {
                    PublishErrorMessage(SharedTextSource.GetText("ErrorTradeClosed"));
                }
            }
            catch (OrderNotFoundException)
            {
                if (closeOnError)
                {
                    OrderClosed();
                }
                else
                {
                    PublishErrorMessage(SharedTextSource.GetText("ErrorOrderNotActive"));
                }
            }

            return default(T);
        }

        protected void MarketRemoved()
        {
            Close(SharedTextSource.GetText("ErrorMarketRemoved"));
        }

        /// <summary>
        /// Virtual, unlike MarketRemoved and OrderClosed, so a subclass can react to a closed trade
        /// in its own way.
        /// </summary>
        protected virtual void TradeClosed()
        {
            Close(SharedTextSource.GetText("ErrorTradeClosed"));
        }

        protected void OrderClosed()
        {
            Close(SharedTextSource.GetText("ErrorOrderNotActive"));
        }
    }
}
