/*
 * Model object tied to a market, shared by the trade and order models.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services.Model
{
    using Swan.Public.Api.Trading.Client.v001.Session;

    public interface ITradingModelObject : IModelObject
    {
        IMarketModel MarketModel { get; }
    }
}
