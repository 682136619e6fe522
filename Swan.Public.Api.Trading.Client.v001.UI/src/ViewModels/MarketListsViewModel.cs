/*
 * Drives a navigable view of market lists: on start it shows either the top-level lists chosen by
 * the MarketListType flags or, when Init received a JSON navigation path, the children of the list
 * that path reaches. Selecting a list with children opens another instance of this view model with
 * the path extended by one id. Selecting a leaf loads its market list model and opens
 * MarketListViewModel. At root market-group level it also subscribes to market search selections,
 * publishes all markets as search results and opens a trading view for a chosen market; DoStop
 * releases that subscription. Init must run before DoStart, since both loading paths read the type
 * and path it stores.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Windows.Input;

    using Cirrious.MvvmCross.Plugins.Messenger;

    using Swan.Public.Api.Trading.Client.v001.MarketLists;
    using Swan.Public.Api.Trading.Client.v001.UI.Extensions;
    using Swan.Public.Api.Trading.Client.v001.UI.Messaging;
    using Swan.Public.Api.Trading.Client.v001.UI.Services;
    using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
    using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
    using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking;
    using Swan.Public.Api.Trading.Model.v001;

    #endregion

    public class MarketListsViewModel : AsyncClientServiceViewModel
    {
        /// <summary>
        /// JSON-serialized list of MarketListIdDto forming the path from a top-level list down to
        /// the list shown; null or empty means top level.
        /// </summary>
        private string _navigation;

        /// <summary>
        /// Set from MarketListData in DoStart; until then Title falls back to the top-level text or
        /// to empty.
        /// </summary>
        private string _title;

        public override string Title
        {
            get
            {
                // Before DoStart sets _title, a top-level view can still build its title from the
                // type flags; a drilled-down view would have to resolve the path, so it shows
                // empty text.
                if (_title == null && IsTopLevel())
                {
                    return GetTopLevelNagivationTitle();
                }

                if (_title == null)
                {
                    return string.Empty;
                }

                return _title;
            }
        }

        /// <summary>
        /// Bit flags, masked by each of the checks below, so one top-level view can combine several
        /// kinds of list.
        /// </summary>
        public MarketListType MarketListType { get; private set; }

        private List<MenuItem<IMarketList>> _marketLists;

        /// <summary>
        /// Bound menu items, each wrapping an IMarketList with its name as label; the list is
        /// replaced wholesale, so every assignment raises a change notification.
        /// </summary>
        public List<MenuItem<IMarketList>> MarketLists
        {
            get { return _marketLists; }
            set
            {
                _marketLists = value;
                RaisePropertyChanged(() => MarketLists);
            }
        }

        /// <summary>
        /// True only at top level with the MarketGroup flag set; this also decides whether the
        /// search subscription and the publication of all markets happen.
        /// </summary>
        public bool IsRootMarketNavigation
        {
            get { return IsTopLevel() && HasMarketGroups(); }
        }

        #region MarketSearch

        /// <summary>
        /// Kept from DoStart to DoStop so the messenger subscription can be disposed; null when not
        /// subscribed.
        /// </summary>
        private MvxSubscriptionToken _marketSearchResultSelectedSubscription;

        private IList<MarketSearchResultDto> searchResults;

        public IList<MarketSearchResultDto> SearchResults
        {
            get
            {
                return searchResults;
            }
            set
            {
                searchResults = value;
                RaisePropertyChanged(() => SearchResults);
            }
        }

        #endregion

        #region SelectMarketListCommand

        public ICommand SelectMarketListCommand
        {
            get
            {
                // A new command is built on every read of this property; it unwraps the menu
                // item's CommandParameter, the IMarketList, before selecting it.
                return ViewModelService.CreateSessionCommand<MenuItem<IMarketList>>(
                        item => { SelectMarketList(item.CommandParameter); });
            }
        }

        #endregion

        #region SearchStringChangedCommand

        public ICommand SearchStringChangedCommand
        {
            get
            {
                return ViewModelService.CreateSessionCommand<string>(
                        Search);
            }
        }

        private void Search(string search)
        {
            // Replaces the whole result list with the market service's matches for the typed text.
            SearchResults = ViewModelService.MarketService.Search(search);
        }

        #endregion

        #region Constructor

        public MarketListsViewModel(IViewModelService viewModelService)
            : base(viewModelService)
        {
        }

        #endregion

        #region Init

        /// <summary>
        /// Takes the navigation parameters before DoStart; navigation is the JSON path built by
        /// SelectMarketList, or null or empty for top level.
        /// </summary>
        public void Init(MarketListType marketListType, string navigation)
        {
            MarketListType = marketListType;
            _navigation = navigation;
        }

        public override void DoStart()
        {
            base.DoStart();

            if (IsTopLevel())
            {
                SetMarketListData(LoadTopLevelNavigation());
            }
            else
            {
                SetMarketListData(LoadDrilledDownNavigation());
            }
        }

        public override void DoStop()
        {
            // Only the root market-group view subscribes, so other instances reach here with a
            // null token; clearing it stops a second DoStop from disposing it again.
            if (_marketSearchResultSelectedSubscription != null)
            {
                _marketSearchResultSelectedSubscription.Dispose();
                _marketSearchResultSelectedSubscription = null;
            }

            base.DoStop();
        }

        #endregion

        #region LoadTopLevelNavigation

        private MarketListData LoadTopLevelNavigation()
        {
            return new MarketListData(GetTopLevelNagivationTitle(), GetTopLevelNavigationMarketLists());
        }

        private string GetTopLevelNagivationTitle()
        {
            if (IsUserWatchlist())
            {
                return TextSource.GetText("Watchlists");
            }
            
            return TextSource.GetText("Markets");
        }

        private IEnumerable<IMarketList> GetTopLevelNavigationMarketLists()
        {
            if (IsRootMarketNavigation)
            {
                // The handler runs on the main thread, where it starts navigation to the trading
                // view; the token is kept for DoStop.
                _marketSearchResultSelectedSubscription =
                        MessengerService.Messenger.SubscribeOnMainThread<MarketSearchResultSelectedMessage>(
                                MarketSearchResultSelected);

                // Sends every market from the market service as the initial search result set,
                // with this view model as sender.
                var marketSearchResultsMessage =
                        new MarketSearchResultsMessage(this, ViewModelService.MarketService.AllMarkets);

                MessengerService.Messenger.Publish(marketSearchResultsMessage);
            }

            // Lists are appended in a fixed order, system watchlists, then user watchlists, then
            // market groups, for whichever flags are set; with no matching flag the result is
            // empty.
            var marketLists = new List<IMarketList>();
            if (IsSystemWatchlist())
            {
                marketLists.AddRange(ViewModelService.MarketNavigationService.SystemWatchlists);
            }

            if (IsUserWatchlist())
            {
                marketLists.AddRange(ViewModelService.MarketNavigationService.UserWatchlists);
            }

            if (IsMarketGroup())
            {
                marketLists.AddRange(ViewModelService.MarketNavigationService.MarketGroups);
            }

            return marketLists;
        }

        private void MarketSearchResultSelected(MarketSearchResultSelectedMessage marketSearchResultSelectedMessage)
        {
            // Only the id is captured, so the lambdas below don't hold on to the message.
            var marketId = marketSearchResultSelectedMessage.SelectedMarketSearchResult.Id;
            // Passes TryLoadAsync both a lookup through TryGetMarketModel and a full loader, with
            // SetMarketModel as the step that receives the result.
            TryLoadAsync<IMarketModel>(
                    () => LoadMarketModel(marketId),
                    (out IMarketModel marketModel) => TryGetMarketModel(marketId, out marketModel),
                    SetMarketModel, "LoadingMarketProgressMessage", SharedTextSource, true, null);
        }

        /// <summary>
        /// Protected virtual, so a subclass can replace the lookup that MarketSearchResultSelected
        /// uses.
        /// </summary>
        protected virtual bool TryGetMarketModel(int marketId, out IMarketModel marketModel)
        {
            return ViewModelService.MarketService.TryGetMarketModel(marketId, out marketModel);
        }

        protected virtual IMarketModel LoadMarketModel(int marketId)
        {
            return this.LoadModel(() => ViewModelService.MarketService.GetMarketModel(marketId),
                    true);
        }

        private void SetMarketModel(IMarketModel marketModel)
        {
            // A null model leaves the current view unchanged.
            if (marketModel == null)
            {
                return;
            }

            // Opens trading for the selected market without a preselected trade direction.
            ShowViewModel<TradingViewModel>(
                    new
                    {
                        marketId = marketModel.Market.Id,
                        direction = TradeDirection.None
                    });
        }

        #endregion

        #region LoadDrilledDownNavigation

        private MarketListData LoadDrilledDownNavigation()
        {
            // Example: for a path [A, B], list A is found among all lists, then B among A's
            // children, and the view shows B's name and B's children.
            var navigationList = GetNavigationList(_navigation);

            var marketList = GetDrilledDownNavigationMarketList(navigationList);

            return new MarketListData(marketList.Name, marketList.Children);
        }

        private IMarketList GetDrilledDownNavigationMarketList(IList<MarketListIdDto> navigationList)
        {
            // Single throws if an id matches no list or more than one, and First throws on an
            // empty path, so a drilled-down view depends on a non-empty path that resolves level
            // by level.
            var currentList =
                    ViewModelService.MarketNavigationService.AllMarketLists.Single(
                            ml => ml.Id.Equals(navigationList.First()));

            for (var i = 1; i < navigationList.Count; i++)
            {
                var id = navigationList[i];
                currentList = currentList.Children.Single(ml => ml.Id.Equals(id));
            }

            return currentList;
        }

        private void SetMarketListData(MarketListData marketListData)
        {
            // The lists are set first; the title change is then raised by hand because _title has
            // no notifying setter.
            SetMarketLists(marketListData.MarketLists);

            _title = marketListData.Title;

            RaisePropertyChanged(() => Title);
        }

        private void SetMarketLists(IEnumerable<IMarketList> marketList)
        {
            // Each entry gets MenuItemOption.None, and ToList materializes the items so the bound
            // list doesn't re-enumerate the source.
            var marketLists =
                    marketList.Select(
                            ml => new MenuItem<IMarketList>(MenuItemOption.None, ml.Name, ml))
                            .ToList();

            MarketLists = marketLists;
        }

        #endregion

        #region MarketListType

        private bool HasMarketGroups()
        {
            return (MarketListType & MarketListType.MarketGroup) == MarketListType.MarketGroup;
        }

        public bool IsTopLevel()
        {
            // Top level means Init received no navigation path.
            return string.IsNullOrEmpty(_navigation);
        }

        /// <summary>
        /// Pairs a title with the lists to show, so both loading paths feed SetMarketListData the
        /// same way.
        /// </summary>
        private class MarketListData
        {
            public MarketListData(string title, IEnumerable<IMarketList> marketLists)
            {
                Title = title;
                MarketLists = marketLists;
            }

            public string Title { get; private set; }

            public IEnumerable<IMarketList> MarketLists { get; private set; }
        }

        private bool IsUserWatchlist()
        {
            return (MarketListType & (MarketListType)(MarketListType.UserWatchlist - MarketListType.SystemWatchlist)) ==
                   (MarketListType)(MarketListType.UserWatchlist - MarketListType.SystemWatchlist);
        }

        private bool IsSystemWatchlist()
        {
            return (MarketListType & MarketListType.SystemWatchlist) == MarketListType.SystemWatchlist;
        }

        private bool IsMarketGroup()
        {
            return (MarketListType & MarketListType.MarketGroup) == MarketListType.MarketGroup;
        }

        #endregion

        #region SelectMarketList

        private static List<MarketListIdDto> GetNavigationList(string navigation)
        {
            // Returns a fresh list either way, so callers can append to it without changing
            // _navigation.
            return string.IsNullOrEmpty(navigation) ? 
                new List<MarketListIdDto>() : 
                navigation.FromJson<List<MarketListIdDto>>();
        }

        public void SelectMarketList(IMarketList marketList)
        {
            var navigationList = GetNavigationList(_navigation);

            // Example: with _navigation holding [A] and list B selected, the path becomes [A, B].
            navigationList.Add(marketList.Id);

            // A list with children opens another instance of this view model one level deeper,
            // keeping the same MarketListType; a leaf loads its markets instead.
            if (marketList.Children.Any())
            {
                ShowViewModel<MarketListsViewModel>(new
                {
                    MarketListType,
                    Navigation = navigationList.ToJson()
                });
            }
            else
            {
                // Loads the leaf's market list model by its full path, not by the leaf's id alone.
                TryLoadAsync<IMarketListModel>(
                        () => LoadMarketListModel(navigationList),
                        (out IMarketListModel marketListModel) => TryGetMarketListModel(navigationList, out marketListModel),
                        SetMarketListModel, "LoadingMarketsProgressMessage", SharedTextSource, false, null);
            }
        }

        private bool TryGetMarketListModel(List<MarketListIdDto> navigationList, out IMarketListModel marketListModel)
        {
            return ViewModelService.MarketNavigationService.TryGetMarketListModel(navigationList, out marketListModel);
        }

        private IMarketListModel LoadMarketListModel(List<MarketListIdDto> navigationList)
        {
            var marketListModel = ViewModelService.MarketNavigationService.GetMarketList(navigationList);

            return marketListModel;
        }

        private void SetMarketListModel(IMarketListModel marketListModel)
        {
            if (marketListModel == null)
            {
                return;
            }

            // The navigation parameter comes from the loaded model's own path, not from the path
            // built in SelectMarketList.
            ShowViewModel<MarketListViewModel>(new
            {
                Navigation = marketListModel.NavigationList.ToJson()
            });
        }

        #endregion

    }
}
