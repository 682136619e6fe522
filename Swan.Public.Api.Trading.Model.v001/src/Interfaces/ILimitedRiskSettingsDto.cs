namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents trading settings relating to limited-risk trading categories (for example, Daily Funded Bets or Binaries in UK).
    /// </summary>
    public interface ILimitedRiskSettingsDto
    {
        /// <summary>
        /// Gets the method by which limited-risk protection is provided.
        /// </summary>
        LimitedRiskType LimitedRiskType { get; }

        /// <summary>
        /// Gets the method by which guaranteed order charges are applied.
        /// </summary>
        GuaranteedOrderChargeMethod GuaranteedOrderChargeMethod { get; }

        /// <summary>
        /// Gets a value indicating whether automatic orders on limited-risk markets are enabled.
        /// </summary>
        bool AutoOrdersEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether every order is marginable, whether or not it is attached to a position.
        /// </summary>
        /// <remarks>
        /// <para>
        /// When <c>true</c>, all orders, including standalone orders, have full resource requirements based on the guaranteed full order quantity,
        /// plus the charge for the order. When <c>false</c>, only orders attached to a position affect the account.
        /// </para>
        /// <para>
        /// This is not used on standard trading accounts, where <c>true</c> should be assumed.
        /// </para>
        /// </remarks>
        bool FullOrderMargining { get; }
    }
}
