using System;
using System.Collections.Generic;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Client.v001.Authentication;

namespace Swan.Public.Api.Trading.Client.v001.AccountHistory
{
    /// <summary>
    /// Reads account history through the authenticated client, so every request is sent for that
    /// client's trading account.
    /// </summary>
    internal class AccountHistoryClient : IAccountHistory
    {
        protected readonly ISwanClientContext SwanClientContext;
        protected readonly ApiClientConfiguration Configuration;
        protected readonly IRestAuthenticationClient RestAuthenticationClient;

        internal AccountHistoryClient(ISwanClientContext swanClientContext, ApiClientConfiguration configuration,
            IRestAuthenticationClient restAuthenticationClient)
        {
            SwanClientContext = swanClientContext;
            Configuration = configuration;
            RestAuthenticationClient = restAuthenticationClient;
        }

        /// <summary>
        /// Gets the account history.
        /// </summary>
        /// <param name="from">The UTC start date for the history query including the specified from date.</param>
        /// <param name="to">The UTC end date for the history query including the specified to date.</param>
        /// <returns>A collection of account history items.</returns>
        public IList<AccountHistoryItemDto> Get(DateTime from, DateTime to)
        {
            // Sends no limit, so the query string carries an empty limit value.
            return Get(from, to, null);
        }

        /// <summary>
        /// Gets the account history.
        /// </summary>
        /// <param name="limit">The maximum number of entries to request. Use this instead of the from and to parameters.</param>
        /// <returns>A collection of account history items.</returns>
        public IList<AccountHistoryItemDto> Get(int limit)
        {
            // Sends empty from and to values, so only the entry count bounds the result.
            return Get(null, null, limit);
        }

        /// <summary>
        /// Gets the account history.
        /// </summary>
        /// <param name="from">The UTC start date for the history query including the specified from date.</param>
        /// <param name="to">The UTC end date for the history query including the specified to date.</param>
        /// <param name="limit">The maximum number of entries to request. Use this instead of the from and to parameters.</param>
        /// <returns>A collection of account history items.</returns>
        private IList<AccountHistoryItemDto> Get(DateTime? from, DateTime? to, int? limit)
        {
            // A new DateTimeFormatInfo is culture-invariant, so the date text does not depend on
            // the current thread culture.
            var dateTimeFormatInfo = new System.Globalization.DateTimeFormatInfo();
            // The sortable pattern writes a literal Z suffix but does not convert the value, so
            // callers must pass UTC. A missing date becomes an empty string.
            var fromDate = from.HasValue ? from.Value.ToString(dateTimeFormatInfo.UniversalSortableDateTimePattern, dateTimeFormatInfo) : "";
            var toDate = to.HasValue ? to.Value.ToString(dateTimeFormatInfo.UniversalSortableDateTimePattern, dateTimeFormatInfo) : "";

            // All three parameters are always present in the query; a null limit formats as an
            // empty string, so Get(50) yields "?from=&to=&limit=50".
            var uri = new Uri(string.Format(
                        "{0}/?from={1}&to={2}&limit={3}",
                        Configuration.AccountHistoryClientConfiguration.BaseUri,
                        Uri.EscapeDataString(fromDate),
                        Uri.EscapeDataString(toDate), limit));

            // Authentication and the trading account are added by the authentication client, not
            // here.
            var result = RestAuthenticationClient.Get<IList<AccountHistoryItemDto>>(uri);
            return result;
        }
    }

}
