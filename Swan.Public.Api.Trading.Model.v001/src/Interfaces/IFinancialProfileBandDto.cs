namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents a band in a financial profile.
    /// </summary>
    public interface IFinancialProfileBandDto
    {
        /// <summary>
        /// Gets the ID of the band.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Gets the lower limit (stake) for this band.
        /// </summary>
        int LowerLimit { get; }

        /// <summary>
        /// Gets the operator percentage rate for this band.
        /// </summary>
        decimal AccountOperatorPercentage { get; }

        /// <summary>
        /// Gets the stake fee/rollover amount for this band.
        /// </summary>
        decimal Amount { get; }

        /// <summary>
        /// Gets a value indicating whether the band for active (otherwise, not charged/paid).
        /// </summary>
        bool Active { get; }

        /// <summary>
        /// Gets the unit type of the fee.
        /// </summary>
        UnitType UnitType { get; }
    }
}
