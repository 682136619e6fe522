using System.Collections.Generic;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents the money management profile configuration.
    /// </summary>
    public interface IFinancialProfileDto
    {
        /// <summary>
        /// Gets the collection of markets this profile applies to. If null, it applies to all markets unless another profile
        /// is more specific; see <see cref="IFinancialProfilesCollectionDto"/> for more information about the default profile.
        /// </summary>
        IList<int>? MarketIDs { get; }

        /// <summary>
        /// Gets the custom charge bands of this profile.
        /// </summary>
        IList<FinancialProfileBandDto> Bands { get; }
    }
}
