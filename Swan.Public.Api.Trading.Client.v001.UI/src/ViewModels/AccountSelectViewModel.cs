using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Swan.Public.Api.Trading.Client.v001.UI.Extensions;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    /// <summary>
    /// Lists the account's product types (spread bet, CFD). Choosing one makes it the client's
    /// product type, which loads its markets, trades and orders, and then opens the main menu.
    /// </summary>
    public class AccountSelectViewModel : AsyncClientServiceViewModel
    {
        public AccountSelectViewModel(IViewModelService viewModelService)
            : base(viewModelService)
        {
            ProductTypes = ViewModelService.ClientService.ProductTypes.Select(productType => productType.ToMenuItem(TextSource)).ToList();
        }

        public IList<MenuItem<ProductType>> ProductTypes { get; private set; }

        public void SelectProductType(MenuItem<ProductType> productTypeItem)
        {
            // Setting the product type loads synchronously, so it runs in the background.
            RunAsyncTask(
                () => ViewModelService.ClientService.ProductType = productTypeItem.CommandParameter,
                productType => ShowViewModel<MainMenuViewModel>(),
                progressTextKey: "LoadingProgressMessage",
                textSource: SharedTextSource);
        }

        public ICommand SelectProductTypeCommand
        {
            get { return ViewModelService.CreateSessionCommand<MenuItem<ProductType>>(SelectProductType); }
        }
    }
}
