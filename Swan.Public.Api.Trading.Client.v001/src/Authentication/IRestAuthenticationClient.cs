/*
 * Extends the authentication client with an agent id, a trading account and permission flags,
 * typed REST verbs keyed by URI, and the spread and margin profile services.
 */
using System;
using Swan.Public.Api.Trading.Client.v001.FinancialProfile;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.Authentication
{
    internal interface IRestAuthenticationClient : IAuthenticationClient
    {
        int AgentId { get; } 
        bool CanTrade { get; }
        bool CanPlaceOrder { get; }
        TradingAccountDto TradingAccount { get; }
        T Get<T>(Uri uri);
        T Post<T>(Uri uri, Object data);
        T Put<T>(Uri uri, Object data);
        /// <summary>
        /// Takes a body that is already JSON rather than an object.
        /// </summary>
        T Put<T>(Uri uri, string dataJson);
        T Delete<T>(Uri uri);
        T Delete<T>(Uri uri, Object metadata);
        ISpreadProfileService SpreadProfileService { get; }
        IMarginProfileService MarginProfileService { get; }
    }
}
