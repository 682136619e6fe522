namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents a supported currency.
    /// </summary>
    public interface ICurrencyDto
    {
        /// <summary>
        /// Gets the CurrencyId for this currency.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Gets the ISO 3-letter currency code.
        /// </summary>
        string IsoCode { get; }

        /// <summary>
        /// Gets the currency symbol, if applicable.
        /// </summary>
        string? Symbol { get; }
    }
}
