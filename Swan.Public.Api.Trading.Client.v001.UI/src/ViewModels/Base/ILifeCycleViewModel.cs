/*
 * Disposable view model with start, displayed, hidden and stop hooks; ReconnectionViewModel
 * subscribes in OnStart and unsubscribes in OnStop.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base
{
    using System;

    public interface ILifeCycleViewModel : IDisposable
    {
        void OnStart();

        void OnDisplayed();

        void OnHidden();

        void OnStop();
    }
}
