namespace Swan.Public.Api.Trading.Client.v001.Session
{
    using System;
    using System.Collections.Generic;

    using Accounts;
    using AccountHistory;
    using Swan.Public.Api.Trading.Model.v001;

    /// <summary>
    /// Interface to the Swan Session.
    /// </summary>
    public interface ISwanSession : IDisposable
    {
        #region Events

        /// <summary>
        /// Event raised when the Connection state has changed.
        /// </summary>
        event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

        #endregion Events

        #region Properties

        /// <summary>
        /// Gets the configuration.
        /// </summary>
        /// <value>
        /// The configuration.
        /// </value>
        ConfigurationDto Configuration { get; }

        /// <summary>
        /// Gets the account.
        /// </summary>
        /// <value>
        /// The account.
        /// </value>
        IAccount Account { get; }

        /// <summary>
        /// Gets the account history.
        /// </summary>
        /// <value>
        /// The account history.
        /// </value>
        IAccountHistory AccountHistory { get; }

        /// <summary>
        /// Gets the available product types.
        /// </summary>
        /// <value>
        /// The available product types.
        /// </value>
        IList<ProductType> ProductTypes { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Logs in with the specified username.
        /// </summary>
        /// <param name="accountOperatorId">The account operator id.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        void Login(int? accountOperatorId, string username, string password);

        /// <summary>
        /// Create a client.
        /// </summary>
        /// <param name="productType">The product type.</param>
        /// <returns>The client.</returns>
        ISwanClient Create(ProductType productType);

        /// <summary>
        /// Reports the session errors.
        /// </summary>
        /// <param name="sessionErrors">The session errors.</param>
        void ReportErrors(IList<SessionError> sessionErrors);

        #endregion Methods

        #region Events

        /// <summary>
        /// The Session disposing Event.
        /// </summary>
        event EventHandler SessionDisposing;

        #endregion Events
    }
}
