/*
 * Side of a trade, with None as the default member before Buy or Sell is chosen.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    public enum TradeDirection
    {
        None,
        Buy,
        Sell
    }
}
