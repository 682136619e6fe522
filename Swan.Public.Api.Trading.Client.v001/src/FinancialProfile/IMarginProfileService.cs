/*
 * Looks up the margin bands of a financial profile for one market, which is passed through its
 * financial profile interface.
 */
using System.Collections.Generic;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Client.v001.FinancialProfile
{
    public interface IMarginProfileService
    {
        IList<FinancialProfileBandDto> GetMarginBandsForMarket(IFinancialProfileMarketDto marketDto);
    }
}
