/*
 * Wraps a REST session so that every Get, Post, Put and Delete passes along the trading account
 * fixed at construction. It also exposes that account, the spread and margin profile services, and
 * trading permissions read from the session. Clients such as the account history client call these
 * methods with a full URI and get back a result of the requested type.
 */
using System;
using Swan.Public.Api.Trading.Client.v001.FinancialProfile;
using Swan.Public.Api.Trading.Client.v001.Session;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.Authentication
{
    /// <summary>
    /// Handles all authentication calls and access to trading operations
    /// </summary>
    internal class RestAuthenticationClient : IRestAuthenticationClient, IAuthenticationClient
    {
        private readonly IRestApiSession _restApiSession;
        private readonly TradingAccountDto _tradingAccount;
        private readonly ISpreadProfileService spreadProfileService;
        private readonly IMarginProfileService marginProfileService;

        public RestAuthenticationClient(IRestApiSession restApiSession, TradingAccountDto tradingAccount, ISpreadProfileService spreadProfileService, IMarginProfileService marginProfileService)
        {
            _restApiSession = restApiSession;
            _tradingAccount = tradingAccount;
            this.spreadProfileService = spreadProfileService;
            this.marginProfileService = marginProfileService;
        }

        public int AgentId
        {
            // Returns -1 as a sentinel while the session has no authentication.
            get { return _restApiSession.Authentication != null ? _restApiSession.Authentication.AgentId : -1; }
        }

        public bool CanTrade
        {
            // The null check short-circuits, so AccountRestrictions is not read while
            // unauthenticated and the answer is false.
            get { return _restApiSession.Authentication != null && _restApiSession.AccountRestrictions.CanTrade; }
        }

        public bool CanPlaceOrder
        {
            // Same guard as CanTrade, returning false before authentication.
            get { return _restApiSession.Authentication != null && _restApiSession.AccountRestrictions.CanPlaceOrder; }
        }

        public TradingAccountDto TradingAccount { get { return _tradingAccount; } }
        public ISpreadProfileService SpreadProfileService { get { return spreadProfileService; } }
        public IMarginProfileService MarginProfileService { get { return marginProfileService; } }

        public T Get<T>(Uri uri)
        {
            return _restApiSession.Get<T>(uri, _tradingAccount);
        }

        public T Post<T>(Uri uri, object data)
        {
            return _restApiSession.Post<T>(uri, data, _tradingAccount);
        }

        public T Put<T>(Uri uri, object data)
        {
            return _restApiSession.Put<T>(uri, data, _tradingAccount);
        }

        public T Put<T>(Uri uri, string dataJson)
        {
            return _restApiSession.Put<T>(uri, dataJson, _tradingAccount);
        }


        public T Delete<T>(Uri uri)
        {
            // Delegates with null metadata, so both Delete<T> overloads reach the session through
            // one path.
            return Delete<T>(uri, null);
        }

        public T Delete<T>(Uri uri, object metadata)
        {
            return _restApiSession.Delete<T>(uri, metadata, _tradingAccount);
        }

        public void Delete(Uri uri)
        {
            // Uses the TradingAccount property, which returns the same field that the other calls
            // pass.
            _restApiSession.Delete(uri, TradingAccount);
        }
    }
}
