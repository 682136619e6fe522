namespace Swan.Public.Api.Trading.Client.v001.Session
{
    using Swan.Api.Client;
    using Swan.Api.Client.Extensions;
    using Swan.Public.Api.Trading.Client.v001.Accounts;
    using Swan.Public.Api.Trading.Client.v001.Authentication;
    using Swan.Public.Api.Trading.Client.v001.FinancialProfile;
    using Swan.Api.Client.Instrumentation;
    using Swan.Api.Client.Lightstreamer;
    using Swan.Api.Client.Lightstreamer.Client;
    using Swan.Api.Model;
    using Swan.Public.Api.Trading.Client.v001.AccountHistory;
    using Swan.Public.Api.Trading.Model.v000;
    using Swan.Public.Api.Trading.Model.v001;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Security;
    using ISwanClientContext = Swan.Public.Api.Trading.Client.v001.ISwanClientContext;

    internal class RestApiSession : RestClient, IRestApiSession
    {
        private readonly ISwanClientContext _swanClientContext;
        private readonly ApiClientConfiguration _configuration;
        private readonly Dictionary<TradingAccountDto, ISwanClient> _swanClients;

        private ISpreadProfileService spreadProfileService;
        private IMarginProfileService marginProfileService;
        private readonly object _instanceLocker = new object();
        private bool _isDisposed;
        private IAccount _account;

        private IAccountHistory _accountHistory;

        public RestApiSession(
            ISwanClientContext swanClientContext,
            ApiClientConfiguration configuration,
            ILightstreamerManager lightstreamerManager)
            : base(swanClientContext)
        {
            _swanClientContext = swanClientContext;
            _configuration = configuration;
            LightstreamerManager = lightstreamerManager;

            _swanClients = new Dictionary<TradingAccountDto, ISwanClient>(2);

            LightstreamerManager.Reconnected += LightstreamerManagerOnReconnected;
            LightstreamerManager.Disconnected += LightstreamerManagerOnDisconnected;
        }

        ~RestApiSession()
        {
        }

        private void LightstreamerManagerOnReconnected(object sender, System.EventArgs eventArgs)
        {
            _swanClientContext.Log(LoggingLevel.Information, "Lightstreamer connection re-established.");
            OnConnectionStateChanged(ConnectionState.Connected);
        }

        private void LightstreamerManagerOnDisconnected(object sender, LsClientDisconnectedEventArgs eventArgs)
        {
            // Every disconnection, recoverable or not, is reported as Disconnected; the manager
            // raises Reconnected (reported as Connected) if the connection comes back.
            OnConnectionStateChanged(ConnectionState.Disconnected);
        }

        public ILightstreamerManager LightstreamerManager { get; private set; }

        public ConfigurationDto Configuration
        {
            get { return _swanClientContext.Configuration; }
        }

        public IAccount Account
        {
            get
            {
                // The first access makes a GET request while holding the lock. Concurrent callers
                // wait and then share one instance.
                lock (_instanceLocker)
                {
                    if (_account == null)
                    {
                        _account = GetAccount();
                    }
                    return _account;
                }
            }
        }

        public IAccountHistory AccountHistory
        {
            get
            {
                lock (_instanceLocker)
                {
                    if (_accountHistory == null)
                    {
                        _accountHistory = GetAccountHistory();
                    }
                    return _accountHistory;
                }
            }
        }

        public IList<ProductType> ProductTypes
        {
            // This is recomputed from Account on every access, with duplicate product types
            // removed.
            get { return Account.TradingAccounts.Select(ta => ta.AccountType).Distinct().ToList(); }
        }

        public AuthenticationDto Authentication { get; private set; }

        public AccountRestrictionsDto AccountRestrictions { get; private set; }

        public event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

        private void OnConnectionStateChanged(ConnectionState connectionState)
        {
            if (ConnectionStateChanged != null) ConnectionStateChanged(this, new ConnectionStateChangedEventArgs(connectionState));
        }

        public void Login(int? accountOperatorId, string username, string password)
        {
            // Empty and whitespace-only values are also rejected with ArgumentNullException, not
            // only null.
            if (string.IsNullOrWhiteSpace(username)) throw new ArgumentNullException("username");
            if (string.IsNullOrWhiteSpace(password)) throw new ArgumentNullException("password");

            SecureString secureUsername = username.ToSecureString();
            SecureString securePassword = password.ToSecureString();

            // Both strings are made read-only before being stored in the shared configuration.
            secureUsername.MakeReadOnly();
            securePassword.MakeReadOnly();

            // A new configuration replaces the old one. Only BaseUri is carried over from it.
            _configuration.AuthenticationClientConfiguration = new AuthenticationClientConfiguration(
                _configuration.AuthenticationClientConfiguration.BaseUri,
                accountOperatorId,
                secureUsername,
                securePassword);

            Login();
        }

        private void Login()
        {
            lock (_instanceLocker)
            {
                // The REST login must come first: LoginToLightstreamer reads Authentication, which
                // only the REST response sets.
                LoginToRestApi();
                LoginToLightstreamer();
                // Connected is raised while _instanceLocker is held, so handlers that call back
                // into locked members run on this thread without blocking.
                OnConnectionStateChanged(ConnectionState.Connected);
            }
        }

        public event EventHandler SessionDisposing;

        public void ReportErrors(IList<SessionError> sessionErrors)
        {
            // A null or empty list sends no request.
            if (sessionErrors == null || sessionErrors.Count <= 0) return;

            // Errors are sent in batches of at most 5, grouped by index / 5. For example, 12
            // errors give batches of 5, 5 and 2, so three POSTs.
            var sessionErrorBatches =
                sessionErrors
                    .Select((x, inx) => new {Group = inx/5, Item = x})
                    .GroupBy(g => g.Group, g => g.Item)
                    .Select(x => x.ToList());

            foreach (var sessionErrorBatch in sessionErrorBatches)
            {
                var url = new Uri(_configuration.BaseUri, "Errors");
                // A null trading account means the batch is sent without the trading account
                // headers.
                Post<string>(url, sessionErrorBatch, null);
            }
        }

        private void LoginToRestApi()
        {
            int? accountOperatorId = _configuration.AuthenticationClientConfiguration.AccountOperatorId;
            string username = _configuration.AuthenticationClientConfiguration.Username.ToManagedString();
            string password = _configuration.AuthenticationClientConfiguration.Password.ToManagedString();

            // An empty relative part resolves to the base URI itself. Logout uses the same
            // address, with DELETE.
            var authenticationUri = new Uri(_configuration.AuthenticationClientConfiguration.BaseUri, string.Empty);

            _swanClientContext.Log(LoggingLevel.Information, "Logging into Rest Api Using Url: {0}, Username: {1}.", authenticationUri, username);

            var authenticationRequest = new AuthenticationRequestDto(accountOperatorId, username, password);
            ApiResponseDto<AuthenticationResponseDto> authenticationResponse = Post<ApiResponseDto<AuthenticationResponseDto>>(authenticationUri, authenticationRequest, null);

            Authentication = authenticationResponse.Content.Authentication;
            AccountRestrictions = authenticationResponse.Content.AccountRestrictions;
            // This replaces the context configuration. AssignBaseCurrency looks up currencies in
            // it, so the account must be loaded after login.
            _swanClientContext.Configuration = authenticationResponse.Content.Configuration;

            _swanClientContext.Log(LoggingLevel.Information, "Logged into Rest Api");
        }

        public void LoginToLightstreamer()
        {
            _swanClientContext.Log(LoggingLevel.Information, "Logging into Lightstreamer.");

            LightstreamerManager.Connect(
                Authentication.LightstreamerConfiguration,
                Authentication.AccountOperatorId,
                Authentication.LightstreamerConfiguration.Username,
                Authentication.Token);
        }

        public void Logout()
        {
            lock (_instanceLocker)
            {
                LogoutOfRestApi();
            }
        }

        public void LogoutOfRestApi()
        {
            // Failures are logged as warnings and never rethrown, so Logout and Dispose always get
            // past this call.
            try
            {
                var url = new Uri(_configuration.AuthenticationClientConfiguration.BaseUri, string.Empty);

                _swanClientContext.Log(LoggingLevel.Information, "Logging out of Rest Api Using Url: {0}.", url);
                Delete(url, (TradingAccountDto)null);
                _swanClientContext.Log(LoggingLevel.Information, "Logged out of Rest Api");
            }
            catch (Exception e)
            {
                _swanClientContext.Log(LoggingLevel.Warning, "Rest Api Logout attempt failed", e);
            }
        }

        private IAccount GetAccount()
        {
            var uri = new Uri(string.Concat(_configuration.AccountClientConfiguration.BaseUri));
            ApiResponseDto<AccountDto> response = Get<ApiResponseDto<AccountDto>>(uri, null);

            AccountDto account = response.Content;

            AssignBaseCurrency(account);

            // This authentication client has no trading account and no profile services, so
            // requests made through it carry no trading account headers.
            var authenticationClient = new RestAuthenticationClient(
                this,
                null,
                null,
                null
                );

            var accountClient = new AccountClient(
                _swanClientContext,
                account,
                _configuration,
                authenticationClient,
                LightstreamerManager);

            return accountClient;
        }

        private void AssignBaseCurrency(AccountDto account)
        {
            // The account's CurrencyId must be present in the Currencies of the configuration
            // received at login.
            _swanClientContext.BaseCurrency = _swanClientContext.Configuration.Currencies[account.CurrencyId];
        }

        private IAccountHistory GetAccountHistory()
        {
            return new AccountHistoryClient(
                _swanClientContext,
                _configuration,
                new RestAuthenticationClient(
                    this,
                    null,
                    null,
                    null
                ));
        }

        public ISwanClient Create(ProductType productType)
        {
            // If several trading accounts share the product type, the first one is used.
            TradingAccountDto tradingAccount = Account.TradingAccounts.FirstOrDefault(ta => ta.AccountType == productType);
            if (tradingAccount == null)
                throw new TradingAccountException(TradingAccountExceptionReason.NoActiveTradingAccounts, string.Format("No Active Trading Account found for Product Type: {0}", productType));

            return Create(tradingAccount);
        }

        internal ISwanClient Create(TradingAccountDto tradingAccount)
        {
            lock (_instanceLocker)
            {
                // The cache is keyed by the trading account DTO. A repeated call for the same key
                // returns the existing client and makes no profile requests.
                if (_swanClients.ContainsKey(tradingAccount))
                {
                    return _swanClients[tradingAccount];
                }

                Uri spreadsUri = _configuration.FinancialProfileClientConfiguration.SpreadsUri;
                var spreadsCollectionDto = this.Get<FinancialProfilesCollectionDto>(spreadsUri, tradingAccount);
                Uri marginsUri = _configuration.FinancialProfileClientConfiguration.MarginsUri;
                var marginCollectionDto = this.Get<FinancialProfilesCollectionDto>(marginsUri, tradingAccount);
                
                // These fields are overwritten each time a new client is built, so they always
                // hold the profiles of the most recently created client.
                spreadProfileService = new SpreadProfileService(spreadsCollectionDto);
                marginProfileService = new MarginProfileService(marginCollectionDto);

                var restAuthenticationClient = new RestAuthenticationClient(
                    this,
                    tradingAccount,
                    spreadProfileService,
                    marginProfileService
                    );

                ISwanClient client = new RestApiClient(
                    _swanClientContext,
                    _configuration,
                    restAuthenticationClient,
                    LightstreamerManager);

                // Removal from the cache on dispose depends on this subscription, so the next
                // Create builds a fresh client.
                client.ClientDisposing += SwanClientOnClientDisposing;

                _swanClients[tradingAccount] = client;
                return client;
            }
        }

        private void SwanClientOnClientDisposing(object sender, EventArgs eventArgs)
        {
            // Only RestApiClient senders are handled; any other sender leaves the cache unchanged.
            var client = sender as RestApiClient;
            if (client != null && _swanClients != null)
            {
                lock (_instanceLocker)
                {
                    IRestAuthenticationClient authenticationClient = client.RestAuthenticationClient;

                    TradingAccountDto tradingAccount = authenticationClient.TradingAccount;
                    if (_swanClients.ContainsKey(tradingAccount))
                    {
                        _swanClients.Remove(tradingAccount);
                    }
                }
            }
        }

        public T Get<T>(Uri uri, TradingAccountDto tradingAccount)
        {
            Dictionary<string, string> headers = GetHeaders(tradingAccount);

            return Get<T>(uri, headers, _configuration.ClientSettings.RequestTimeoutInMilliseconds, _configuration.ClientSettings.RequestContentCompression);
        }

        public T Post<T>(Uri uri, object data, TradingAccountDto tradingAccount)
        {
            Dictionary<string, string> headers = GetHeaders(tradingAccount);
            return Post<T>(uri, data, headers, _configuration.ClientSettings.RequestTimeoutInMilliseconds, _configuration.ClientSettings.RequestContentCompression);
        }

        public T Put<T>(Uri uri, object data, TradingAccountDto tradingAccount)
        {
            Dictionary<string, string> headers = GetHeaders(tradingAccount);
            return Put<T>(uri, data, headers, _configuration.ClientSettings.RequestTimeoutInMilliseconds, _configuration.ClientSettings.RequestContentCompression);
        }

        public T Put<T>(Uri uri, string dataJson, TradingAccountDto tradingAccount)
        {
            Dictionary<string, string> headers = GetHeaders(tradingAccount);
            return Put<T>(uri, dataJson, headers, _configuration.ClientSettings.RequestTimeoutInMilliseconds, _configuration.ClientSettings.RequestContentCompression);
        }

        public T Delete<T>(Uri uri, TradingAccountDto tradingAccount)
        {
            return Delete<T>(uri, null, tradingAccount);
        }

        public T Delete<T>(Uri uri, object metadata, TradingAccountDto tradingAccount)
        {
            Dictionary<string, string> headers = GetHeaders(tradingAccount);
            return Delete<T>(uri, metadata, headers, _configuration.ClientSettings.RequestTimeoutInMilliseconds, _configuration.ClientSettings.RequestContentCompression);
        }

        public void Delete(Uri uri, TradingAccountDto tradingAccount)
        {
            Delete(uri, null, tradingAccount);
        }

        public void Delete(Uri uri, object metadata, TradingAccountDto tradingAccount)
        {
            Dictionary<string, string> headers = GetHeaders(tradingAccount);
            Delete(uri, metadata, headers, _configuration.ClientSettings.RequestTimeoutInMilliseconds, _configuration.ClientSettings.RequestContentCompression);
        }

        private Dictionary<string, string> GetHeaders(TradingAccountDto tradingAccount)
        {
            var headers = new Dictionary<string, string>
                          {
                              {"X-API-Client-Identifier", _swanClientContext.ClientIdentifier},
                              {"X-API-Version", ApiVersion.v001.ToString()}
                          };

            // The Authorization header is only added once a login has set Authentication. The
            // login POST itself is therefore sent without it. With a token "abc", the header value
            // is "Broker abc".
            if (Authentication != null)
            {
                string authorization = string.Format("{0} {1}", "Broker", Authentication.Token);
                headers.Add("Authorization", authorization);
            }

            if (tradingAccount != null)
            {
                // The id is formatted with the invariant culture, so the header value does not
                // depend on the machine's locale.
                headers.Add("X-API-TradingAccountId", tradingAccount.Id.ToString(CultureInfo.InvariantCulture));
                headers.Add("X-API-ProductType", tradingAccount.AccountType.ToString());
            }
            return headers;
        }

        public void Dispose()
        {
            lock (_instanceLocker)
            {
                // A second Dispose returns here and repeats no teardown or logout.
                if (_isDisposed)
                {
                    return;
                }

                // Subscribers are notified before anything is torn down, while the account and
                // clients are still usable.
                OnSessionDisposing();

                if (_account != null)
                {
                    try
                    {
                        _account.Dispose();
                    }
                    catch (Exception e)
                    {
                        _swanClientContext.Log(LoggingLevel.Warning, "Disposing Account threw exception", e);
                    }
                }

                // The values are copied to a list first because a client that raises
                // ClientDisposing while being disposed runs SwanClientOnClientDisposing, which
                // removes it from _swanClients; iterating the dictionary directly would then fail.
                // The lock is reentrant, so that handler can take it again on this thread.
                var clients = _swanClients.Select(kvp => kvp.Value).ToList();
                foreach (var client in clients)
                {
                    try
                    {
                        client.Dispose();
                    }
                    catch (Exception e)
                    {
                        _swanClientContext.Log(LoggingLevel.Warning, "Disposing Client threw exception", e);
                    }
                }

                // Logout runs after the account and clients are disposed, while Authentication is
                // still set, so the logout request still carries the Authorization header. Logout
                // failures are only logged, so _isDisposed is still set below.
                Logout();

                _isDisposed = true;
            }
        }

        private void OnSessionDisposing()
        {
            EventHandler handler = SessionDisposing;
            if (handler != null) handler(this, new EventArgs());
        }
    }
}
