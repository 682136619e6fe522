namespace Swan.Public.Api.Trading.Client.v001.Session
{
    using System;

    using Swan.Public.Api.Trading.Model.v001;

    /// <summary>
    /// Interface to the Rest Api Session.
    /// </summary>
    internal interface IRestApiSession : ISwanSession, IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets the authentication.
        /// </summary>
        Swan.Public.Api.Trading.Model.v000.AuthenticationDto Authentication { get; }

        /// <summary>
        /// Gets the account restrictions.
        /// </summary>
        AccountRestrictionsDto AccountRestrictions { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Perform a Get.
        /// </summary>
        /// <typeparam name="T">The type to return.</typeparam>
        /// <param name="uri">The URI.</param>
        /// <param name="tradingAccount">The trading account.</param>
        /// <returns>The result.</returns>
        T Get<T>(Uri uri, TradingAccountDto tradingAccount);

        /// <summary>
        /// Perform a Post.
        /// </summary>
        /// <typeparam name="T">The type to return.</typeparam>
        /// <param name="uri">The URI.</param>
        /// <param name="data">The data to send to the service.</param>
        /// <param name="tradingAccount">The trading account.</param>
        /// <returns>The result.</returns>
        T Post<T>(Uri uri, object data, TradingAccountDto tradingAccount);

        /// <summary>
        /// Perform a Put.
        /// </summary>
        /// <typeparam name="T">The type to return.</typeparam>
        /// <param name="uri">The URI.</param>
        /// <param name="data">The data to send to the service.</param>
        /// <param name="tradingAccount">The trading account.</param>
        /// <returns>The result.</returns>
        T Put<T>(Uri uri, object data, TradingAccountDto tradingAccount);

        /// <summary>
        /// Perform a Put.
        /// </summary>
        /// <typeparam name="T">The type to return.</typeparam>
        /// <param name="uri">The URI.</param>
        /// <param name="dataJson">The data as Json to send to the service.</param>
        /// <param name="tradingAccount">The trading account.</param>
        /// <returns>The result.</returns>
        T Put<T>(Uri uri, string dataJson, TradingAccountDto tradingAccount);

        /// <summary>
        /// Perform a Delete.
        /// </summary>
        /// <typeparam name="T">The type to return.</typeparam>
        /// <param name="uri">The URI.</param>
        /// <param name="tradingAccount">The trading account.</param>
        /// <returns>The result.</returns>
        T Delete<T>(Uri uri, TradingAccountDto tradingAccount);

        /// <summary>
        /// Perform a Delete.
        /// </summary>
        /// <typeparam name="T">The type to return.</typeparam>
        /// <param name="uri">The URI.</param>
        /// <param name="metadata">The metadata (serialised as Json query string key/value pairs).</param>
        /// <param name="tradingAccount">The trading account.</param>
        /// <returns>The result.</returns>
        T Delete<T>(Uri uri, object metadata, TradingAccountDto tradingAccount);

        /// <summary>
        /// Perform a Delete.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="tradingAccount">The trading account.</param>
        void Delete(Uri uri, TradingAccountDto tradingAccount);

        /// <summary>
        /// Perform a Delete.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="metadata">The metadata (serialised as Json query string key/value pairs).</param>
        /// <param name="tradingAccount">The trading account.</param>
        void Delete(Uri uri, object metadata, TradingAccountDto tradingAccount);

        #endregion Methods
    }
}
