/*
 * Base for view models bound to the trading client service. It keeps the service, supplies text
 * sources per type and product type, and lazily creates account-resources and reconnection child
 * view models. Starting subscribes to menu-selection and unhandled-exception messages and starts
 * any child already created; stopping undoes this in reverse order, and disposing releases created
 * children once. The public OnStart, OnStop and Dispose wrap the overridable DoStart, DoStop and
 * DoDispose, so exceptions are reported to the error service instead of escaping.
 */
using System;
using Cirrious.MvvmCross.Localization;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using Newtonsoft.Json;
using Swan.Public.Api.Trading.Client.v001.UI.Messaging;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Session;
using Swan.Public.Api.Trading.Model.v001;
using System.Runtime.Serialization;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base
{
    public abstract class ClientServiceViewModel
        : DisplayableViewModel,
        IClientServiceViewModel
    {
        /// <summary>
        /// Each child is created on the first read of its property. Until then, start, stop and
        /// dispose skip it, so a child that is never shown costs nothing.
        /// </summary>
        private readonly Lazy<AccountResourcesViewModel> _accountResourcesViewModel;
        private readonly Lazy<ReconnectionViewModel> _reconnectionViewModel;

        private MvxSubscriptionToken _menuItemOptionSelectedSubscription;
        private MvxSubscriptionToken _unhandledExceptionSubscription;

        /// <summary>
        /// Makes Dispose run its work at most once.
        /// </summary>
        private bool _isDisposed;

        [JsonIgnore]
        [IgnoreDataMember]
        public AccountResourcesViewModel AccountResourcesViewModel
        {
            get { return _accountResourcesViewModel.Value; }
        }

        [JsonIgnore]
        [IgnoreDataMember]
        public virtual ReconnectionViewModel ReconnectionViewModel
        {
            get { return _reconnectionViewModel.Value; }
        }
        [IgnoreDataMember]
        [JsonIgnore]
        public override IMvxLanguageBinder TextSource
        {
            // Resolved on every read from the concrete runtime type and the client's current
            // product type, so subclasses get their own texts without overriding this.
            get { return TextService.GetTextSourceForType(GetType(), ViewModelService.ClientService.ProductType); }
        }

        [IgnoreDataMember]
        [JsonIgnore]
        public IMvxLanguageBinder SharedProductTypeTextSource
        {
            get { return TextService.GetSharedTextSourceForProductType(ViewModelService.ClientService.ProductType); }
        }
        public IViewModelService ViewModelService { get; private set; }
        public bool IsDemo { get { return ViewModelService.ClientService.SessionType == SessionType.Demo; } }
        protected ClientServiceViewModel(IViewModelService viewModelService)
            : base(viewModelService.MessengerService)
        {
            ViewModelService = viewModelService;
            _accountResourcesViewModel = new Lazy<AccountResourcesViewModel>(
                ViewModelService.GetAccountResourcesViewModel);
            // The reconnection child is built from the text service here, while the
            // account-resources child comes from the view model service.
            _reconnectionViewModel = new Lazy<ReconnectionViewModel>(
                () => new ReconnectionViewModel(TextService));
        }
        public override void DoStart()
        {
            base.DoStart();

            // Only children already created are started; a child first created after this point is
            // not started here.
            if (_accountResourcesViewModel.IsValueCreated)
                this.AccountResourcesViewModel.OnStart();

            if (_reconnectionViewModel.IsValueCreated)
                this.ReconnectionViewModel.OnStart();

            // Subscriptions are made on every start and released in DoStop, so the view model
            // reacts to menu selections and unhandled exceptions only while started.
            _menuItemOptionSelectedSubscription = MessengerService.Messenger
                .Subscribe<MenuItemOptionSelectedMessage>(MenuItemOptionSelectedMessageReceived);

            _unhandledExceptionSubscription = MessengerService.Messenger
                .Subscribe<UnhandledExceptionMessage>(UnhandledExceptionMessageReceived);
        }

        /// <summary>
        /// Tear-down runs in the reverse order of DoStart: unsubscribe, stop the children, then
        /// stop the base class.
        /// </summary>
        public override void DoStop()
        {
            if (_menuItemOptionSelectedSubscription != null)
            {
                _menuItemOptionSelectedSubscription.Dispose();
                _menuItemOptionSelectedSubscription = null;
            }

            if (_unhandledExceptionSubscription != null)
            {
                _unhandledExceptionSubscription.Dispose();
                _unhandledExceptionSubscription = null;
            }

            if (_reconnectionViewModel.IsValueCreated)
                this.ReconnectionViewModel.OnStop();

            if (_accountResourcesViewModel.IsValueCreated)
                this.AccountResourcesViewModel.OnStop();

            base.DoStop();
        }

        protected virtual void DoDispose()
        {
            if (_reconnectionViewModel.IsValueCreated)
                ReconnectionViewModel.Dispose();

            if (_accountResourcesViewModel.IsValueCreated)
                AccountResourcesViewModel.Dispose();
        }

        /// <summary>
        /// Maps a main-menu choice to navigation. Most targets are skipped when already current,
        /// but AccountHistory always opens a new screen, and Account or any unknown option does
        /// nothing.
        /// </summary>
        protected virtual void SelectMainMenuOption(MenuItemOption option)
        {
            switch (option)
            {
                case MenuItemOption.Home:
                    this.ShowViewModelUnlessCurrent<MainMenuViewModel>();
                    break;
                case MenuItemOption.Markets:
                    ShowMarketListsViewModelUnlessCurrentAndTopLevel(MarketListType.MarketGroup);
                    break;
                case MenuItemOption.Watchlists:
                    ShowMarketListsViewModelUnlessCurrentAndTopLevel(MarketListType.UserWatchlist);
                    break;
                case MenuItemOption.Positions:
                    this.ShowViewModelUnlessCurrent<Booking.TradesViewModel>();
                    break;
                case MenuItemOption.Orders:
                    this.ShowViewModelUnlessCurrent<Booking.OrdersViewModel>();
                    break;
                case MenuItemOption.AccountHistory:
                    this.ShowViewModel<AccountHistoryViewModel>();
                    break;
                case MenuItemOption.Account:
                default:
                    break;
            }
        }

        protected void ShowViewModelUnlessCurrent<TViewModel>()
        where TViewModel : IMvxViewModel
        {
            // Compares the exact runtime type, so a subclass of TViewModel does not count as
            // current.
            if (GetType() != typeof(TViewModel))
            {
                this.ShowViewModel<TViewModel>();
            }
        }

        protected void ShowMarketListsViewModelUnlessCurrentAndTopLevel(MarketListType marketListType)
        {
            var marketListsViewModel = this as MarketListsViewModel;
            // A new market list opens unless this view model is already a market list of the same
            // type at its top level. For example, a nested market-group list still navigates to
            // the top-level one.
            if (marketListsViewModel == null
                || marketListsViewModel.MarketListType != marketListType
                || !marketListsViewModel.IsTopLevel())
            {
                // A null title is passed explicitly as a navigation parameter.
                this.ShowViewModel<MarketListsViewModel>(new { marketListType = marketListType, title = (string)null });
            }
        }

        private void MenuItemOptionSelectedMessageReceived(MenuItemOptionSelectedMessage menuItemOptionSelectedMessage)
        {
            SelectMainMenuOption(menuItemOptionSelectedMessage.Option);
        }

        private void UnhandledExceptionMessageReceived(UnhandledExceptionMessage unhandledExceptionMessage)
        {
            Exception exception = unhandledExceptionMessage.Exception;

            // The error service is optional. Even without it, a non-null exception is still passed
            // to the common authentication handling.
            if (ViewModelService.ErrorReportingService != null)
            {
                ViewModelService.ErrorReportingService.StoreError(this, exception);
            }

            if (exception != null)
            {
                ViewModelService.AsyncService.HandleCommonAuthExceptions(exception);
            }
        }

        public void OnStart()
        {
            try
            {
                DoStart();
            }
            catch (Exception exception)
            {
                if (ViewModelService.ErrorReportingService != null)
                {
                    ViewModelService.ErrorReportingService.StoreError(this, exception);
                }

                // A failed start sends the user to the login screen rather than leaving a partly
                // started view.
                ShowViewModel<LoginViewModel>();
            }
        }

        public void OnStop()
        {
            try
            {
                DoStop();
            }
            catch (Exception exception)
            {
                if (ViewModelService.ErrorReportingService != null)
                {
                    ViewModelService.ErrorReportingService.StoreError(this, exception);
                }
            }
        }

        public void Dispose()
        {
            if (_isDisposed)
                return;

            try
            {
                DoDispose();
            }
            catch (Exception exception)
            {
                if (ViewModelService.ErrorReportingService != null)
                {
                    ViewModelService.ErrorReportingService.StoreError(this, exception);
                }
            }

            // The flag is set even when DoDispose threw, so a failed dispose is not retried.
            _isDisposed = true;
        }
    }
}
