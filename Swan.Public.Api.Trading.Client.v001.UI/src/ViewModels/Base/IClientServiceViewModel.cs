/*
 * Life-cycle view model that gives access to the view model service, the account resources and
 * reconnection view models, shared product-type text and a demo flag.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base
{
    using Cirrious.MvvmCross.Localization;
    using Services;

    public interface IClientServiceViewModel : ILifeCycleViewModel
    {
        AccountResourcesViewModel AccountResourcesViewModel { get; }

        ReconnectionViewModel ReconnectionViewModel { get; }

        IMvxLanguageBinder SharedProductTypeTextSource { get; }

        IViewModelService ViewModelService { get; }

        bool IsDemo { get; }
    }
}
