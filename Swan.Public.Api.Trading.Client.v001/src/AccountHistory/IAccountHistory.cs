using System;
using System.Collections.Generic;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.AccountHistory
{
    /// <summary>
    /// Account history can be read either by a date-time range or by a maximum item count.
    /// </summary>
    public interface IAccountHistory
    {
        /// <summary>
        /// Gets the account history item between the specified date-times.
        /// </summary>
        IList<AccountHistoryItemDto> Get(DateTime from, DateTime to);
        /// <summary>
        /// Gets the specified number of account history items.
        /// </summary>
        IList<AccountHistoryItemDto> Get(int limit);
    }
}
