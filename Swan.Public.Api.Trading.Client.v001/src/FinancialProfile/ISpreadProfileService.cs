/*
 * Gives spread profile data for a market: its spread bands, and a spread adjustment that also
 * depends on the traded quantity.
 */
using System.Collections.Generic;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Client.v001.FinancialProfile
{
    public interface ISpreadProfileService
    {
        decimal GetSpreadAdjustmentForMarket(IFinancialProfileMarketDto marketDto, decimal quantity);
        IList<FinancialProfileBandDto> GetSpreadBandsForMarket(IFinancialProfileMarketDto marketDto);
    }
}
