/*
 * Single point of access to the client, market navigation, market, trading, messenger, text, error
 * reporting, async and navigation services, plus factories for session commands and the account
 * resources view model.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using System;
    using Swan.Public.Api.Trading.Client.v001.UI.Session;
    using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;

    public interface IViewModelService
    {
        IClientService ClientService { get; }

        IMarketNavigationService MarketNavigationService { get; }

        IMarketService MarketService { get; }

        ITradingService TradingService { get; }

        IMessengerService MessengerService { get; }

        ITextService TextService { get; }

        IErrorReportingService ErrorReportingService { get; }

        IAsyncService AsyncService { get; }

        INavigationService NavigationService { get; }

        /// <summary>
        /// Four overloads cover parameterless and typed actions, each with or without a canExecute
        /// predicate.
        /// </summary>
        SessionCommand CreateSessionCommand(Action execute);

        SessionCommand CreateSessionCommand(Action execute, Func<bool> canExecute);

        SessionCommand CreateSessionCommand<T>(Action<T> execute);

        SessionCommand CreateSessionCommand<T>(Action<T> execute, Func<T, bool> canExecute);

        AccountResourcesViewModel GetAccountResourcesViewModel();
    }
}
