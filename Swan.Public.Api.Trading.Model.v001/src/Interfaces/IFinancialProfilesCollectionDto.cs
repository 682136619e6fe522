using System.Collections.Generic;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents a collection of financial profiles.
    /// </summary>
    public interface IFinancialProfilesCollectionDto
    {
        /// <summary>
        /// Gets the default profile used by this connection when one is not matched to a market.
        /// </summary>
        FinancialProfileDto DefaultProfile { get; }

        /// <summary>
        /// Gets the collection of <see cref="FinancialProfileDto"/> that may be used by this connection.
        /// </summary>
        IList<FinancialProfileDto> MarketProfiles { get; }
    }
}
