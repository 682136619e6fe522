/*
 * Navigation contract with one operation: showing a chart for a market view model.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;

    public interface INavigationService
    {
        void ShowChart(MarketViewModel marketViewModel);
    }
}
