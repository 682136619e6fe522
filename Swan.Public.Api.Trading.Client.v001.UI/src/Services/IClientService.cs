/*
 * Contract for the client session: login and logout, the current state and configuration, the
 * account model and whether it can trade or place orders, product type choice, the Swan client,
 * account history and a reconnection event.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using System;
    using System.Collections.Generic;
    using Swan.Public.Api.Trading.Client.v001.AccountHistory;
    using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
    using Swan.Public.Api.Trading.Client.v001.UI.Session;
    using Swan.Public.Api.Trading.Model.v001;

    public interface IClientService
    {
        SessionType SessionType { get; set; }

        ClientServiceState State { get; }

        void Login(string username, string password);

        ConfigurationDto Configuration { get; }

        bool AccountCanTrade { get; }

        bool AccountCanPlaceOrder { get; }

        IAccountModel AccountModel { get; }

        IList<ProductType> ProductTypes { get; }

        ProductType ProductType { get; set; }

        ISwanClient SwanClient { get; }

        IAccountHistory AccountHistory { get; }

        /// <summary>
        /// Logout and LogoutSynchronously are declared as a pair here, and ISessionManager declares
        /// the same pair.
        /// </summary>
        void Logout();

        void LogoutSynchronously();

        event EventHandler Reconnected;

        bool ChartsAvailable { get; }

        bool DemoAvailable { get; }
    }
}
