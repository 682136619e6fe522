// ReSharper disable once CheckNamespace
namespace Swan.Public.Api.Trading.Client.v001.Markets
{
    /// <summary>
    /// The Trading Entity Type.
    /// </summary>
    public enum TradingEntityType
    {
        /// <summary>
        /// The Trading Entity Type has not been specified.
        /// </summary>
        NotSpecified,

        /// <summary>
        /// A Trade.
        /// </summary>
        Trade,

        /// <summary>
        /// An Order.
        /// </summary>
        Order,

        /// <summary>
        /// A Linked Order.
        /// </summary>
        LinkedOrder,

        /// <summary>
        /// A Market Order.
        /// </summary>
        MarketOrder
    }
}
