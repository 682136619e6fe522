/*
 * Acts as a shared factory and service holder for view models. The constructor keeps the session
 * manager private and exposes the other services as read-only properties. The command methods
 * build an MvxCommand from the given delegates and wrap it in a SessionCommand along with the
 * session manager, messenger and text services. The account resources view model is built on
 * demand from the client service's current account model and configured currencies.
 */
using System;
using Cirrious.MvvmCross.ViewModels;
using Newtonsoft.Json;
using Swan.Api.Client.Instrumentation;
using Swan.Public.Api.Trading.Client.v001.UI.Session;
using System.Runtime.Serialization;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;

namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    public class ViewModelService : ServiceBase, IViewModelService
    {
        /// <summary>
        /// Held privately and only handed to each SessionCommand that the factory methods create.
        /// </summary>
        private readonly ISessionManager _sessionManager;

        /// <summary>
        /// Unlike the service properties below, this has no JsonIgnore or IgnoreDataMember
        /// attribute, so neither attribute excludes it from serialization.
        /// </summary>
        public IClientService ClientService { get; private set; }

        /// <summary>
        /// Each service from here on is marked so that both Json.NET and data-contract serializers
        /// skip it when this object is serialized.
        /// </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public IMarketNavigationService MarketNavigationService { get; private set; }

        [IgnoreDataMember]
        [JsonIgnore]
        public IMarketService MarketService { get; private set; }

        [IgnoreDataMember]
        [JsonIgnore]
        public ITradingService TradingService { get; private set; }

        [JsonIgnore]
        [IgnoreDataMember]
        public IMessengerService MessengerService { get; private set; }

        [IgnoreDataMember]
        [JsonIgnore]
        public ITextService TextService { get; private set; }

        [IgnoreDataMember]
        [JsonIgnore]
        public IErrorReportingService ErrorReportingService { get; private set; }

        [IgnoreDataMember]
        [JsonIgnore]
        public IAsyncService AsyncService { get; private set; }

        [JsonIgnore]
        [IgnoreDataMember]
        public INavigationService NavigationService { get; private set; }

        /// <summary>
        /// Only logging goes to the base class. Every other argument is stored as given.
        /// </summary>
        public ViewModelService(
            ISessionManager sessionManager, 
            IClientService clientService, 
            IMarketNavigationService marketNavigationService,
            IMarketService marketService,
            ITradingService tradingService,
            IMessengerService messengerService,
            ITextService textService, 
            IErrorReportingService errorReportingService,
            IAsyncService asyncService,
            ILogging logging,
            INavigationService navigationService) : base(logging)
        {
            _sessionManager = sessionManager;
            ClientService = clientService;
            MarketNavigationService = marketNavigationService;
            MarketService = marketService;
            TradingService = tradingService;
            MessengerService = messengerService;
            TextService = textService;
            ErrorReportingService = errorReportingService;
            AsyncService = asyncService;
            NavigationService = navigationService;
        }

        public SessionCommand CreateSessionCommand(Action execute)
        {
            // Passes a null can-execute delegate, so MvxCommand gets no predicate.
            return CreateSessionCommand(execute, null);
        }
        
        public SessionCommand CreateSessionCommand(Action execute, Func<bool> canExecute)
        {
            // The plain MvxCommand carries the delegates. Every SessionCommand this factory builds
            // gets the same session manager, messenger and text service.
            var baseCommand = new MvxCommand(execute, canExecute);
            return new SessionCommand(_sessionManager, MessengerService, TextService, baseCommand);
        }
        
        public SessionCommand CreateSessionCommand<T>(Action<T> execute)
        {
            return CreateSessionCommand(execute, null);
        }
        
        public SessionCommand CreateSessionCommand<T>(Action<T> execute, Func<T, bool> canExecute)
        {
            // Wraps the command the same way as the untyped overload, with the command parameter
            // typed as T for both delegates.
            var baseCommand = new MvxCommand<T>(execute, canExecute);
            return new SessionCommand(_sessionManager, MessengerService, TextService, baseCommand);
        }

        public AccountResourcesViewModel GetAccountResourcesViewModel()
        {
            var accountModel = ClientService.AccountModel;

            // Picks the currency from the configuration's Currencies using the account's
            // CurrencyId as the key, then hands it to the view model along with the account model
            // and the text service.
            var activeCurrency = ClientService.Configuration.Currencies[accountModel.Account.CurrencyId];
            var viewModel = new AccountResourcesViewModel(accountModel, activeCurrency, TextService);

            return viewModel;
        }
    }
}
