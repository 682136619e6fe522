using System.Collections.Generic;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    public interface ITradingAccountDto
    {
        int Id { get; }
        /// <summary>
        /// A second int beside Id; keep the two apart when mapping.
        /// </summary>
        int AccountId { get; }
        ProductType AccountType { get; }
        IList<CurrencyDto> Currencies { get; }
        OrderSettingsDto OrderSettings { get; }
        LimitedRiskSettingsDto LimitedRiskSettings { get; }
    }
}
