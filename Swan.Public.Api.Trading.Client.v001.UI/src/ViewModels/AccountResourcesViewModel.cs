using System;
using Swan.Public.Api.Trading.Client.v001.Accounts;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    /// <summary>
    /// The account's cash, margin, open profit and loss and total balance in the account currency.
    /// The amounts follow the account's resource updates between OnStart and OnStop.
    /// </summary>
    public class AccountResourcesViewModel : TextServiceViewModel, IDisposable
    {
        private readonly IAccountModel _accountModel;

        public CashAmountViewModel CashBalance { get; private set; }

        public CashAmountViewModel Margin { get; private set; }

        public CashAmountViewModel OpenPnl { get; private set; }

        public CashAmountViewModel TotalBalance { get; private set; }

        public AccountResourcesViewModel(IAccountModel accountModel, CurrencyDto activeCurrency, ITextService textService) : base(textService)
        {
            _accountModel = accountModel;

            var resources = _accountModel.AccountResources;
            CashBalance = new CashAmountViewModel(TextService, activeCurrency, resources.CashBalance);
            Margin = new CashAmountViewModel(TextService, activeCurrency, resources.MarginRequirement);
            OpenPnl = new CashAmountViewModel(TextService, activeCurrency, resources.OpenPnl);
            // TotalBalance shows NetEquity and Margin shows MarginRequirement.
            TotalBalance = new CashAmountViewModel(TextService, activeCurrency, resources.NetEquity);
        }

        private void Update(AccountResourcesDto resources)
        {
            CashBalance.Update(resources.CashBalance);
            Margin.Update(resources.MarginRequirement);
            OpenPnl.Update(resources.OpenPnl);
            TotalBalance.Update(resources.NetEquity);
        }

        private void AccountModelOnAccountResourcesUpdated(object sender, AccountResourcesUpdatedEventArgs accountResourcesUpdatedEventArgs)
        {
            Update(accountResourcesUpdatedEventArgs.AccountResources);
        }

        /// <summary>
        /// Catches up with resources that changed while stopped, then follows the updates.
        /// </summary>
        public void OnStart()
        {
            Update(_accountModel.AccountResources);
            // OnStart and OnStop must alternate. A second OnStart adds a second handler, and each
            // update is then applied twice.
            _accountModel.AccountResourcesUpdated += AccountModelOnAccountResourcesUpdated;
        }

        public void OnStop()
        {
            _accountModel.AccountResourcesUpdated -= AccountModelOnAccountResourcesUpdated;
        }

        public void Dispose()
        {
            // Removing a handler that is not attached does nothing, so Dispose is harmless after
            // OnStop.
            _accountModel.AccountResourcesUpdated -= AccountModelOnAccountResourcesUpdated;
        }
    }
}
