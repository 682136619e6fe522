using Cirrious.MvvmCross.ViewModels;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;

namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    /// <summary>
    /// Opens the chart screen for a market; platforms derive from it to add their own navigation.
    /// </summary>
    public class NavigationServiceBase : MvxNavigatingObject, INavigationService
    {
        public void ShowChart(MarketViewModel marketViewModel)
        {
            ShowViewModel<MarketChartViewModel>(new { marketId = marketViewModel.Id });
        }
    }
}
