/*
 * Builds the main navigation menu and the child screens it hosts. The constructor fills Options
 * with nine entries and drops the product-type entry when the client has exactly one product type.
 * Menu selections go through SelectMainMenuOption, which runs the base handling and then shows the
 * product-type, account or contact-details screen, or logs out. The market-list, watchlist,
 * trades, orders and more-menu view models are created lazily on first read and then kept. DoStart
 * also closes the performance report, and two private helpers read a start view model name and its
 * JSON parameters from shared text.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;

    using Newtonsoft.Json;

    using Cirrious.CrossCore;
    using Cirrious.CrossCore.IoC;
    using Cirrious.MvvmCross.ViewModels;

    using Swan.Api.Client.Instrumentation;
    using UI.ViewModels.Booking;
    using UI.MvvmCross.ViewModels.Base;
    using UI.Services;

    public class MainMenuViewModel : OptionsListWithLogoutViewModel
    {
        private MarketListsViewModel marketNavigationViewModel;
        private MarketListsViewModel watchlistsViewModel;
        private TradesViewModel tradesViewModel;
        private OrdersViewModel ordersViewModel;
        private MoreMenuViewModel moreMenuViewModel;

        public MarketListsViewModel MarketNavigationViewModel
        {
            // Each child view model is built on first read and cached in its field, so later reads
            // return the same instance.
            get { return marketNavigationViewModel ?? (marketNavigationViewModel = CreateMarketNavigationViewModel()); }
        }

        public MarketListsViewModel WatchlistsViewModel
        {
            get { return watchlistsViewModel ?? (watchlistsViewModel = CreateWatchlistsViewModel()); }
        }

        public TradesViewModel TradesViewModel
        {
            get { return tradesViewModel ?? (tradesViewModel = CreateTradesViewModel()); }
        }

        public OrdersViewModel OrdersViewModel
        {
            get { return ordersViewModel ?? (ordersViewModel = CreateOrdersViewModel()); }
        }

        public MoreMenuViewModel MoreMenuViewModel
        {
            get { return moreMenuViewModel ?? (moreMenuViewModel = CreateMoreMenuViewModel()); }
        }

        public ICommand SelectMainMenuOptionCommand
        {
            get
            {
                // Builds a new command on each read; it passes the tapped item's CommandParameter
                // on to SelectMainMenuOption.
                return ViewModelService.CreateSessionCommand<MenuItem>(item => SelectMainMenuOption(item.CommandParameter));
            }
        }
        
        public MainMenuViewModel(IViewModelService viewModelService) : base(viewModelService)
        {
            Options = new List<MenuItem>
                                   {
                                       MenuItem.GetMenuItem(MenuItemOption.Markets, TextSource),
                                       MenuItem.GetMenuItem(MenuItemOption.Watchlists, TextSource),
                                       MenuItem.GetMenuItem(MenuItemOption.Positions, TextSource),
                                       MenuItem.GetMenuItem(MenuItemOption.Orders, TextSource),
                                       MenuItem.GetMenuItem(MenuItemOption.Account, TextSource),
                                       MenuItem.GetMenuItem(MenuItemOption.AccountHistory, TextSource),
                                       MenuItem.GetMenuItem(MenuItemOption.ProductTypeSelection, TextSource),
                                       MenuItem.GetMenuItem(MenuItemOption.ContactDetails, TextSource),
                                       MenuItem.GetMenuItem(MenuItemOption.Logout, TextSource)
                                   };

            // With exactly one product type there is nothing to choose; First cannot fail because
            // the list above always contains the entry.
            if (ViewModelService.ClientService.ProductTypes.Count == 1)
            {
                var productTypeSelectionItem = Options.First(mi => mi.Option == MenuItemOption.ProductTypeSelection);
                Options.Remove(productTypeSelectionItem);
            }
        }

        public override void SelectMenuOption(MenuItemOption option)
        {
            // Routes the public entry point into the same handler the command uses.
            SelectMainMenuOption(option);
        }

        protected override void SelectMainMenuOption(MenuItemOption option)
        {
            // The base handling runs first; options without a case here, such as Markets or
            // Orders, get only that handling.
            base.SelectMainMenuOption(option);

            switch (option)
            {
                case MenuItemOption.ProductTypeSelection:
                    ShowViewModel<AccountSelectViewModel>();
                    break;

                case MenuItemOption.Account:
                    ShowViewModel<AccountViewModel>();
                    break;

                case MenuItemOption.ContactDetails:
                    ShowViewModel<ContactDetailsViewModel>();
                    break;

                case MenuItemOption.Logout:
                    this.Logout();
                    break;
            }
        }

        private MarketListsViewModel CreateMarketNavigationViewModel()
        {
            // Resolves IViewModelService from the MvvmCross container rather than reusing this
            // view model's service, then initializes the list as market groups with a null second
            // argument.
            var vm = new MarketListsViewModel(Mvx.Resolve<IViewModelService>());
            vm.Init(Model.v001.MarketListType.MarketGroup, null);
            return vm;
        }

        private MarketListsViewModel CreateWatchlistsViewModel()
        {
            var vm = new MarketListsViewModel(Mvx.Resolve<IViewModelService>());
            // The same setup as the market navigation list, but for the user's watchlists.
            vm.Init(Model.v001.MarketListType.UserWatchlist, null);
            return vm;
        }

        private TradesViewModel CreateTradesViewModel()
        {
            var viewModel = new TradesViewModel(Mvx.Resolve<IViewModelService>());
            return viewModel;
        }

        private OrdersViewModel CreateOrdersViewModel()
        {
            var viewModel = new OrdersViewModel(Mvx.Resolve<IViewModelService>());
            return viewModel;
        }

        private MoreMenuViewModel CreateMoreMenuViewModel()
        {
            var viewModel = new MoreMenuViewModel(Mvx.Resolve<IViewModelService>());
            return viewModel;
        }

        public override void DoStart()
        {
            base.DoStart();
            // Marks the end of the performance measurement once the main menu has started.
            PerformanceReporter.Reporter.Finish();
        }

        private  Type GetDebugViewModelType()
        {
            // The name is read from shared text; a null or empty value gives a null result.
            string viewToShow = TextService.SharedTextSource.GetText("FirstViewModel");
            if (!string.IsNullOrEmpty(viewToShow))
            {
                // Matches on the simple type name among the assembly's creatable types and takes
                // the first match, so the result is null when no type has that name.
                Type viewModelType = GetType().Assembly.CreatableTypes().FirstOrDefault(t => t.Name == viewToShow);
                return viewModelType;
            }

            return null;
        }

        private  IDictionary<string, string> GetDebugViewModelParameters()
        {
            var text = TextService.SharedTextSource.GetText("FirstViewModelInitParams");
            try
            {
                // Any exception from JSON parsing, including one from malformed text, is swallowed
                // and turns into a null result.
                var dictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(text);
                return dictionary;
            }
            catch
            {
                return null;
            }
        }
    }
}
