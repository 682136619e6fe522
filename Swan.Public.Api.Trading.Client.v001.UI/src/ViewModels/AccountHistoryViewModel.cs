/*
 * Shows the account's history as a list of item view models, loaded in the background either for
 * the last seven days or as the last 50 entries. DoStart, the Refresh command and any change of
 * period all go through AsyncLoadAccountHistory. That method runs LoadAccountHistory in the
 * background and then SetAccountHistory to rebuild HistoryItems. The chosen period is kept in the
 * private AccountHistoryPeriod, whose setter triggers the reload.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Swan.Public.Api.Trading.Client.v001.AccountHistory;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    public class AccountHistoryViewModel : AsyncClientServiceViewModel
    {
        private readonly IAccountHistory accountHistory;
        private AccountHistoryPeriodLength accountHistoryPeriod;

        public ObservableCollection<AccountHistoryItemViewModel> HistoryItems { get; private set; }

        private AccountHistoryPeriodLength AccountHistoryPeriod
        {
            get
            {
                return accountHistoryPeriod;
            }

            set
            {
                // Picking the current period again does nothing, so repeated filter taps cause no
                // extra requests.
                if (accountHistoryPeriod == value)
                {
                    return;
                }

                accountHistoryPeriod = value;
                // The field is set before the load starts, because LoadAccountHistory reads the
                // period to choose its query.
                AsyncLoadAccountHistory();
                RaisePropertyChanged(() => AccountHistoryPeriod);
            }
        }

        /// <summary>
        /// Each of these command properties builds a new session command on every read.
        /// </summary>
        public ICommand Filter7DaysCommand {
            get { return ViewModelService.CreateSessionCommand(this.Filter7Days); }
        }

        public ICommand FilterLast50Command {
            get { return ViewModelService.CreateSessionCommand(this.FilterLast50); }
        }

        public ICommand Refresh {
            get { return ViewModelService.CreateSessionCommand(this.AsyncLoadAccountHistory); }
        }

        public AccountHistoryViewModel(IViewModelService viewModelService)
            : base(viewModelService)
        {
            accountHistory = viewModelService.ClientService.AccountHistory;
            HistoryItems = new ObservableCollection<AccountHistoryItemViewModel>();
        }

        public override void DoStart()
        {
            base.DoStart();
            AsyncLoadAccountHistory();
        }

        private void Filter7Days()
        {
            AccountHistoryPeriod = AccountHistoryPeriodLength.Last7Days;
        }

        private void FilterLast50()
        {
            AccountHistoryPeriod = AccountHistoryPeriodLength.Last50Items;
        }

        private void AsyncLoadAccountHistory()
        {
            RunAsyncLoadTask(
                LoadAccountHistory,
                SetAccountHistory
            );
        }

        private IList<AccountHistoryItemDto> LoadAccountHistory()
        {
            switch (AccountHistoryPeriod)
            {
                case AccountHistoryPeriodLength.Last7Days:
                    // Runs from seven days before today's midnight up to tomorrow's midnight, so
                    // the whole of today is included.
                    return accountHistory.Get(DateTime.Today.AddDays(-7), DateTime.Today.AddDays(1));
                case AccountHistoryPeriodLength.Last50Items:
                // Any other period value also falls back to the last 50 items.
                default:
                    return accountHistory.Get(50);
            }
        }

        private void SetAccountHistory(IList<AccountHistoryItemDto> historyItemDtos)
        {
            // Clearing first means the list is replaced rather than appended to, so a refresh or
            // period change shows only the latest result.
            HistoryItems.Clear();

            foreach (AccountHistoryItemDto historyItemDto in historyItemDtos)
            {
                AddHistoryItem(historyItemDto);
            }

            RaisePropertyChanged(() => HistoryItems);
        }

        private void AddHistoryItem(AccountHistoryItemDto historyItemDto)
        {
            var historyItemViewModel = new AccountHistoryItemViewModel(TextService);
            // Both amounts are shown in the item's own currency, looked up by id in the client
            // configuration.
            CurrencyDto currency = ViewModelService.ClientService.Configuration.Currencies[historyItemDto.CurrencyId];

            // Quantity is optional. When it is absent, the item view model's Quantity is left
            // unset.
            if (historyItemDto.Quantity != null)
            {
                historyItemViewModel.Quantity = new CashAmountViewModel(TextService, currency, historyItemDto.Quantity.Value);
            }

            historyItemViewModel.Amount = new CashAmountViewModel(TextService, currency, historyItemDto.Amount);
            historyItemViewModel.Update(historyItemDto);

            HistoryItems.Add(historyItemViewModel);
        }
    }
}
