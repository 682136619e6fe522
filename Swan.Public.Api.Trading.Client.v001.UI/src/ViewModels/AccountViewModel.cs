using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Cirrious.MvvmCross.ViewModels;
using Swan.CodeGeneration.Bcl;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    
    /// <summary>
    /// This type represents the REST API resource 'Account'.
    /// </summary>
    public class AccountViewModel : ClientServiceViewModel, IUpdatableViewModel<AccountDto>, IEquatable<AccountViewModel>
    {
        /// <summary>
        /// Public constructor for configuring the underlying client service proxy.
        /// </summary>
        /// <param name="viewModelService">
        /// The <see cref="IViewModelService"/>.
        /// </param>
        public AccountViewModel(IViewModelService viewModelService) : base(viewModelService)
        {
            Update((AccountDto)ViewModelService.ClientService.AccountModel.Account);
            // The screen shows the account's valuation: made here, it is started with the screen
            // and follows the account's resource updates.
            var accountResources = AccountResourcesViewModel;
        }

        int _id;
        string _name;
        ObservableCollection<TradingAccountDto> _tradingAccounts;
        double _utcOffsetMinutes;
        string _preferredLanguageCode;
        int _currencyId;

        public ICommand SelectionChangedCommand
        {
            get
            {
                // A new command is created on every read of this property.
                return new MvxCommand<MenuItem>((x) =>
                {
                    // The selected menu item must not be null, because its CommandParameter is
                    // read.
                    ShowViewModel(x);
                });
            }
        }

        private void ShowViewModel(MenuItem item)
        {
            // Menu options other than these two do nothing.
            switch (item.CommandParameter)
            {
                case MenuItemOption.SwitchAccount:
                    this.ShowViewModel<AccountSelectViewModel>();
                    break;

                case MenuItemOption.AccountHistory:
                    this.ShowViewModel<AccountHistoryViewModel>();
                    break;
            }
        }

        public bool ShowAccountValuation
        {
            get
            {
                var showText = TextSource.GetText("ShowAccountValuation");
                // Convert.ToBoolean accepts only "True" or "False", ignoring case and surrounding
                // spaces, and throws FormatException on any other text. A null text gives false.
                var show = System.Convert.ToBoolean(showText);
                return show;
            }
        }

        /// <summary>
        /// Every value goes through its setter, so only the properties that actually change raise
        /// notices, in this order. The update must not be null.
        /// </summary>
        public virtual void Update(AccountDto update)
        {
            Id = update.Id;
            Name = update.Name;
            // A non-null list is copied into a new collection, so TradingAccounts gets a new
            // instance on every update and raises its notices even when the items are unchanged. A
            // null list stays null.
            TradingAccounts = update.TradingAccounts == null ? null : new ObservableCollection<TradingAccountDto>(update.TradingAccounts);
            UtcOffsetMinutes = update.UtcOffsetMinutes;
            PreferredLanguageCode = update.PreferredLanguageCode;
            CurrencyId = update.CurrencyId;
        }

        /// <summary>
        /// This field represents the property Id.
        /// </summary>
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                // Notices are raised only on a real change. The property-changed notice is raised
                // before the typed event.
                if (value != _id)
                {
                    _id = value;
                    RaisePropertyChanged(() => Id);
                    InvokeIdChanged();
                }
            }
        }
        public event EventHandler IdChanged;
        void InvokeIdChanged()
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            EventHandler handler = IdChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// This field represents the property Name.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    RaisePropertyChanged(() => Name);
                    InvokeNameChanged();
                }
            }
        }
        public event EventHandler NameChanged;
        void InvokeNameChanged()
        {
            EventHandler handler = NameChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// This field represents the property TradingAccounts.
        /// </summary>
        public ObservableCollection<TradingAccountDto> TradingAccounts
        {
            get
            {
                return _tradingAccounts;
            }
            set
            {
                // ObservableCollection does not override Equals, so this compares references, not
                // contents.
                if (!Equals(value, _tradingAccounts))
                {
                    _tradingAccounts = value;
                    RaisePropertyChanged(() => TradingAccounts);
                    InvokeTradingAccountsChanged();
                }
            }
        }
        public event EventHandler TradingAccountsChanged;
        void InvokeTradingAccountsChanged()
        {
            EventHandler handler = TradingAccountsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// This field represents the property UtcOffsetMinutes.
        /// </summary>
        public double UtcOffsetMinutes
        {
            get
            {
                return _utcOffsetMinutes;
            }
            set
            {
                // A NaN value never equals itself, so setting NaN raises notices every time.
                if (value != _utcOffsetMinutes)
                {
                    _utcOffsetMinutes = value;
                    RaisePropertyChanged(() => UtcOffsetMinutes);
                    InvokeUtcOffsetMinutesChanged();
                }
            }
        }
        public event EventHandler UtcOffsetMinutesChanged;
        void InvokeUtcOffsetMinutesChanged()
        {
            EventHandler handler = UtcOffsetMinutesChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// This field represents the property PreferredLanguageCode.
        /// </summary>
        public string PreferredLanguageCode
        {
            get
            {
                return _preferredLanguageCode;
            }
            set
            {
                if (value != _preferredLanguageCode)
                {
                    _preferredLanguageCode = value;
                    RaisePropertyChanged(() => PreferredLanguageCode);
                    InvokePreferredLanguageCodeChanged();
                }
            }
        }
        public event EventHandler PreferredLanguageCodeChanged;
        void InvokePreferredLanguageCodeChanged()
        {
            EventHandler handler = PreferredLanguageCodeChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// This field represents the property CurrencyId.
        /// </summary>
        public int CurrencyId
        {
            get
            {
                return _currencyId;
            }
            set
            {
                if (value != _currencyId)
                {
                    _currencyId = value;
                    RaisePropertyChanged(() => CurrencyId);
                    InvokeCurrencyIdChanged();
                }
            }
        }
        public event EventHandler CurrencyIdChanged;
        void InvokeCurrencyIdChanged()
        {
            EventHandler handler = CurrencyIdChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public AccountDto ToDto()
        {
            // The collection is copied into a new list, so the DTO never shares the view model's
            // observable collection. A null collection gives null.
            var dto = new AccountDto(Id, Name, TradingAccounts == null ? null : TradingAccounts.ToList(), UtcOffsetMinutes, PreferredLanguageCode, CurrencyId);

            return dto;
        }

        #region equality

        public bool Equals(AccountViewModel other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Each field is compared by value except the trading accounts, which are compared
            // through ListEquals. Reference equality has already been handled above.
            return Id == other.Id && string.Equals(Name, other.Name) && TradingAccounts.ListEquals(other.TradingAccounts) && UtcOffsetMinutes == other.UtcOffsetMinutes && string.Equals(PreferredLanguageCode, other.PreferredLanguageCode) && CurrencyId == other.CurrencyId;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The exact runtime type must match, so a derived instance never equals a base
            // instance with the same values.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return Equals((AccountViewModel)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The hash mixes the fields in with multiply-by-397-then-xor. It runs unchecked,
                // so overflow wraps instead of throwing. For example, Id 1 with a null Name gives
                // 1*397 ^ 0 = 397.
                var hashCode = Id;
                hashCode = hashCode * 397 ^ (Name != null ? Name.GetHashCode() : 0);
                // This uses only the collection's item count, which collections equal under
                // ListEquals share.
                hashCode = hashCode * 397 ^ (TradingAccounts != null ? TradingAccounts.Count : 0);
                hashCode = hashCode * 397 ^ UtcOffsetMinutes.GetHashCode();
                hashCode = hashCode * 397 ^ (PreferredLanguageCode != null ? PreferredLanguageCode.GetHashCode() : 0);
                hashCode = hashCode * 397 ^ CurrencyId;
                return hashCode;
            }
        }

        #endregion

    }
}
