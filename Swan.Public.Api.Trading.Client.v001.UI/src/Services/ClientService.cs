/*
 * Holds the trading session state for the UI and sequences login, product selection and session
 * teardown. After Login, LoadSessionObjects builds the account model, reads the product types and
 * navigates either to account selection or, when only one product type exists, to the main menu
 * after selecting it. Setting ProductType discards the current client. The SwanClient getter then
 * lazily builds a new one, and the market navigation, market and trading services load from it.
 * The client and account model are guarded by _instanceLocker and disposed when the session
 * reports it is disposing.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Threading.Tasks;

    using Cirrious.MvvmCross.ViewModels;

    using Newtonsoft.Json;

    using Swan.Api.Client.Instrumentation;
    using Swan.Public.Api.Trading.Client.v001.AccountHistory;
    using Swan.Public.Api.Trading.Client.v001.Session;
    using Swan.Public.Api.Trading.Client.v001.UI.Providers;
    using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
    using Swan.Public.Api.Trading.Client.v001.UI.Session;
    using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;
    using Swan.Public.Api.Trading.Model.v001;

    public class ClientService : ServiceBase, IClientService
    {
        /// <summary>
        /// Guards _swanClient and _accountModel. C# locks are re-entrant, so the nested acquires in
        /// SwanSessionOnSessionDisposing and the AccountModel setter do not deadlock.
        /// </summary>
        readonly object _instanceLocker = new object();

        readonly ITextService _textService;
        readonly IMessengerService _messengerService;
        readonly IErrorReportingService _errorReportingService;
        readonly ISessionManager _sessionManager;
        readonly IMarketNavigationService _marketNavigationService;
        readonly IMarketService _marketService;
        readonly ITradingService _tradingService;
        /// <summary>
        /// Null when no AccountOperatorId client setting was found; passed to Login as it stands.
        /// </summary>
        readonly int? _accountOperatorId;
        ProductType _productType;
        /// <summary>
        /// Created lazily by the SwanClient getter for the current ProductType and set back to null
        /// by DisposeSwanClient.
        /// </summary>
        ISwanClient _swanClient;

        public SessionType SessionType
        {
            get
            {
                return _sessionManager.SessionType;
            }
            set
            {
                _sessionManager.SessionType = value;
            }
        }

        /// <summary>
        /// Derived on each read: LoggedOut when the session is not connected, LoggedIn while
        /// connected with no client yet, AccountSelected once a client exists. Any read of
        /// SwanClient creates a client, so that read alone moves the state to AccountSelected.
        /// </summary>
        public ClientServiceState State
        {
            get
            {
                if (_sessionManager.IsSessionConnected == false)
                {
                    return ClientServiceState.LoggedOut;
                }

                if (_swanClient == null)
                {
                    return ClientServiceState.LoggedIn;
                }

                return ClientServiceState.AccountSelected;
            }
        }

        public void Login(string username, string password)
        {
            // Login runs synchronously, and LoadSessionObjects afterwards relies on SwanSession
            // already exposing the account and product types.
            SwanSession.Login(_accountOperatorId, username, password);

            PerformanceReporter.Reporter.Log("Login complete.");

            LoadSessionObjects();
        }

        public ConfigurationDto Configuration
        {
            get
            {
                return SwanSession.Configuration;
            }
        }

		/// <summary>
		/// Excluded from data contract and Json.NET serialization; the value is read live from the
		/// session account.
		/// </summary>
		[IgnoreDataMember, JsonIgnore]
        public bool AccountCanTrade
        {
            get
            {
                return SwanSession.Account.CanTrade;
            }
        }

		[IgnoreDataMember, JsonIgnore]
        public bool AccountCanPlaceOrder
        {
            get
            {
                return SwanSession.Account.CanPlaceOrder;
            }
        }

        [IgnoreDataMember, JsonIgnore]
        public IList<ProductType> ProductTypes { get; private set; }

        public ProductType ProductType
        {
            get
            {
                return _productType;
            }
            set
            {
                // The backing field is updated before the client is discarded, so the SwanClient
                // reads below create a client for the new product type; the loads then run on the
                // caller's thread.
                _productType = value;

                // Only the disposal is locked here; each later SwanClient read takes the lock
                // itself.
                lock (_instanceLocker)
                {
                    DisposeSwanClient();
                }
                // This first read creates the client, and the market and trading loads below reuse
                // that same instance.
                _marketNavigationService.Load(SwanClient);

                PerformanceReporter.Reporter.Log("Loaded Market Navigation.");

                _marketService.Load(SwanClient);

                PerformanceReporter.Reporter.Log("Loaded Markets.");

                _tradingService.Load(SwanClient, false);

                PerformanceReporter.Reporter.Log("Loaded Trades and Orders. Login complete");
            }
        }

        [IgnoreDataMember, JsonIgnore]
        public IAccountHistory AccountHistory
        {
            get
            {
                return SwanSession.AccountHistory;
            }
        }

        /// <remarks>
        /// NOTE: Is not threadsafe because it makes use of the SwanSession.
        /// </remarks>
		[IgnoreDataMember, JsonIgnore]
        public ISwanClient SwanClient
        {
            get
            {
                // Checking and creating inside one lock prevents two threads from each creating a
                // client.
                lock (_instanceLocker)
                {
                    if (_swanClient == null)
                    {
                        _swanClient = SwanSession.Create(ProductType);

                        PerformanceReporter.Reporter.Log("Swan Client created.");
                    }
                    return _swanClient;
                }
            }
        }

        /// <summary>
        /// Callers hold _instanceLocker. A failing Dispose is recorded with the error reporting
        /// service and does not stop the field from being cleared.
        /// </summary>
        void DisposeSwanClient()
        {
            if (_swanClient != null)
            {
                try
                {
                    _swanClient.Dispose();
                }
                catch (Exception ex)
                {
                    _errorReportingService.StoreError(this, ex);
                }

                _swanClient = null;
            }
        }

        /// <summary>
        /// Read from the session manager on every access, so a replaced session is picked up
        /// without caching.
        /// </summary>
        ISwanSession SwanSession
        {
            get
            {
                return _sessionManager.Session;
            }
        }

		IAccountModel _accountModel;

        
        /// <remarks>
        /// NOTE: Is not threadsafe because it makes use of the SwanSession.
        /// </remarks>
        public IAccountModel AccountModel
        {
            get
            {
                lock (_instanceLocker)
                {
                    return _accountModel;
                }
            }

            // Private: only LoadSessionObjects and session teardown set it. Any previous model is
            // disposed first, so assigning null just releases the current one.
            private set
            {
                lock (_instanceLocker)
                {
                    DisposeAccount();

                    _accountModel = value;
                }
            }
        }

        /// <summary>
        /// Same pattern as DisposeSwanClient: disposal failures are stored, and the field is
        /// cleared afterwards either way.
        /// </summary>
        void DisposeAccount()
        {
            if (_accountModel != null)
            {
                try
                {
                    _accountModel.Dispose();
                }
                catch (Exception ex)
                {
                    _errorReportingService.StoreError(this, ex);
                }

                _accountModel = null;
            }
        }

        public ClientService(
            ITextService textService, 
            IMessengerService messengerService, 
            IErrorReportingService errorReportingService, 
            ISessionManager sessionManager, 
            IMarketNavigationService marketNavigationService, 
            IMarketService marketService, 
            ITradingService tradingService, 
            IClientSettingsProvider clientSettingsProvider,
            ILogging logging) : base(logging)
        {
            _textService = textService;
            _messengerService = messengerService;
            _errorReportingService = errorReportingService;
            _sessionManager = sessionManager;
            _marketNavigationService = marketNavigationService;
            _marketService = marketService;
            _tradingService = tradingService;

            // -1 is both the initial value and the default passed to the lookup; only the bool
            // result decides whether the id is kept.
            var accountOperatorIdClientSetting = -1;
            var hasAccountOperatorId = clientSettingsProvider.TryGetClientSetting(
                "AccountOperatorId", 
                -1, 
                out accountOperatorIdClientSetting);

            if (hasAccountOperatorId)
            {
                _accountOperatorId = accountOperatorIdClientSetting;
            }
        }

        public void Logout()
        {
            _sessionManager.Logout();
        }

        public void LogoutSynchronously()
        {
            _sessionManager.LogoutSynchronously();
        }

        /// <summary>
        /// Subscriptions are forwarded to the session manager, so the handlers are held there, not
        /// by this service.
        /// </summary>
        public event EventHandler Reconnected
        {
            add
            {
                _sessionManager.Reconnected += value;
            }
            remove
            {
                _sessionManager.Reconnected -= value;
            }
        }
        
        public bool ChartsAvailable
        {
            get
            {
                // bool.Parse accepts only "true" or "false" in any case and throws on other text.
                // Charts are available when the configuration allows them and the DisableCharts
                // text parses as false.
                return Configuration.ChartsAvailable && (bool.Parse(_textService.SharedTextSource.GetText("DisableCharts")) == false);
            }
        }

        public bool DemoAvailable
        {
            get
            {
                return _sessionManager.AvailableSessionTypes.Contains(SessionType.Demo);
            }
        }

        void LoadSessionObjects()
        {
            // Error reporting starts on a background task and runs alongside the rest of this
            // method.
            Task.Factory.StartNew(ReportErrors);

            // Client cannot cache this as it could change based on session
            SwanSession.SessionDisposing += SwanSessionOnSessionDisposing;
            // The subscription above is attached on every login to whichever session is current,
            // so its teardown reaches this service. Assigning through the property disposes any
            // account model from an earlier login.
            AccountModel = new AccountModel(SwanSession.Account, _errorReportingService);

            PerformanceReporter.Reporter.Log("Account Model created.");

            ProductTypes = SwanSession.ProductTypes;

            // No parameters are supplied, so the MvxBundle is built from a null dictionary.
            IDictionary<string, string> parameters = null;
            var viewModelForAccount = GetFirstViewModelForAccount();

            ShowViewModel(viewModelForAccount, new MvxBundle(parameters));
        }

        /// <summary>
        /// Runs when the session reports it is disposing: drops the account model and client under
        /// the lock so later reads see neither.
        /// </summary>
        void SwanSessionOnSessionDisposing(object sender, EventArgs eventArgs)
        {
            lock (_instanceLocker)
            {
                AccountModel = null;
                DisposeSwanClient();
            }
        }

        /// <summary>
        /// Attempts to send any stored session errors to the server
        /// <remarks>Redefined this way so that the reporting doesn't try to happen on the MVVM thread</remarks>
        /// </summary>
        void ReportErrors()
        {
            try
            {
                // The finally block clears the store whether or not this report succeeds, so
                // stored errors are sent at most once; errors stored while the call runs are
                // cleared too.
                SwanSession.ReportErrors(_errorReportingService.Errors);
                _errorReportingService.ClearErrors();
            }
            catch (Exception)
            {
                // Best endeavours
            }
            finally
            {
                _errorReportingService.ClearErrors();
            }
        }

        /// <summary>
        /// Example: product types [X] yields MainMenuViewModel and sets ProductType to X, which
        /// loads the services now. Zero or two types yield AccountSelectViewModel with nothing
        /// selected. If the single type equals default(ProductType), the main menu is still chosen
        /// but no product is set.
        /// </summary>
        Type GetFirstViewModelForAccount()
        {
            var type = typeof(AccountSelectViewModel);

            var productType = default(ProductType);

            if (ProductTypes.Count == 1)
            {
                productType = ProductTypes.Single();
                type = typeof(MainMenuViewModel);
            }

            if (productType != default(ProductType))
            {
                ProductType = productType;
            }

            return type;
        }

        /// <summary>
        /// Returns the enum value named by the AutoProductType text, or default(ProductType) when
        /// that text is empty or names no member.
        /// </summary>
        ProductType GetDebugProductType()
        {
            var clientProductTypeText = _textService.SharedTextSource.GetText("AutoProductType");

            // Read configuration value
            ProductType productType;
            if (!string.IsNullOrEmpty(clientProductTypeText) &&
                Enum.TryParse(clientProductTypeText, out productType))
            {
                return productType;
            }

            return default(ProductType);
        }
    }
}
