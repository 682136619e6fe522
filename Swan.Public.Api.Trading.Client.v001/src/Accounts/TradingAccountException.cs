using System;

namespace Swan.Public.Api.Trading.Client.v001.Accounts
{
    /// <summary>
    /// Thrown when the trading account passed in is not valid.
    /// </summary>
    public class TradingAccountException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TradingAccountException"/> class.
        /// </summary>
        /// <param name="reason">Reason TradingAccountExceptionReason.</param>
        /// <param name="message">The exception message.</param>
        internal TradingAccountException(TradingAccountExceptionReason reason, string message)
            : base(message)
        {
            // Callers can branch on Reason rather than parsing the message text.
            Reason = reason;
        }

        /// <summary>
        /// Gets the reason.
        /// </summary>
        /// <value>The reason TradingAccountExceptionReason.</value>
        public TradingAccountExceptionReason Reason { get; private set; }
    }
}
