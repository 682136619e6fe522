/*
 * Keeps the client's market lists and caches at most one market list model, the one for the last
 * navigation path requested. Load must be called first: it stores the client, hooks its disposing
 * event and takes a snapshot of all market lists, which the group and watchlist properties filter
 * by list type on each read. GetMarketList walks a path from a root list through its children,
 * reusing the cached model while it is valid and ends at the same list, and otherwise disposes it
 * and builds a new one. The cached model is also disposed when the client disposes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Swan.Api.Client.Instrumentation;
using Swan.Public.Api.Trading.Client.v001.MarketLists;
using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    public class MarketNavigationService : ServiceBase, IMarketNavigationService
    {
        /// <summary>
        /// Serialises reads and rebuilds of _marketListModel between GetMarketList and
        /// TryGetMarketListModel.
        /// </summary>
        private readonly object _instanceLocker = new object();

        private readonly IErrorReportingService _errorReportingService;

        private ISwanClient _client;
        private IMarketListModel _marketListModel;

        public MarketNavigationService(IErrorReportingService errorReportingService, ILogging logging) : base(logging)
        {
            _errorReportingService = errorReportingService;
        }

        public void Load(ISwanClient client)
        {
            _client = client;
            _client.ClientDisposing += ClientOnClientDisposing;
            AllMarketLists = _client.MarketLists.ToList();
        }

        // not marked explicit as should only be publicly available after closing and opening again
        public IList<IMarketList> AllMarketLists { get; set; }

        /// <summary>
        /// Each of these three properties builds a new filtered list on every read, so adding to or
        /// removing from the result leaves AllMarketLists unchanged.
        /// </summary>
        public IList<IMarketList> MarketGroups
        {
            get { return AllMarketLists.Where(ml => ml.Id.Type == MarketListType.MarketGroup).ToList(); }
        }

        public IList<IMarketList> SystemWatchlists
        {
            get { return AllMarketLists.Where(ml => ml.Id.Type == MarketListType.SystemWatchlist).ToList(); }
        }

        public IList<IMarketList> UserWatchlists
        {
            get { return AllMarketLists.Where(ml => ml.Id.Type == MarketListType.UserWatchlist).ToList(); }
        }

        /// <summary>
        /// navigationList is a path of ids: the first names a root list, each later id is a child
        /// of the one before, and the last is the list wanted. For example [A, B, C] finds A, then
        /// B among A's children, then C among B's children. An empty path throws from Last(), and a
        /// child id matching no child or several children throws from Single().
        /// </summary>
        public IMarketListModel GetMarketList(List<MarketListIdDto> navigationList)
        {
            lock (_instanceLocker)
            {
                var selectedId = navigationList.Last();

                // Only the final id is compared, so two paths ending at the same list reuse one
                // cached model even when their earlier ids differ.
                if (!IsMarketListModelLoadedAndValid(selectedId))
                {
                    DisposeMarketListModel();

                    var rootId = navigationList.First();

                    // A root missing from the snapshot taken by Load is fetched from the client
                    // instead.
                    var root = AllMarketLists.SingleOrDefault(ml => ml.Id.Equals(rootId)) ??
                               _client.MarketLists.GetMarketList(rootId);
                    
                    for (var i = 1; i < navigationList.Count; i++)
                    {
                        var childId = navigationList[i];
                        root = root.Children.Single(ml => ml.Id.Equals(childId));
                    }

                    _marketListModel = new MarketListModel(navigationList, root, _errorReportingService);
                }

                return _marketListModel;
            }
        }

        private bool IsMarketListModelLoadedAndValid(MarketListIdDto selectedId)
        {
            return _marketListModel != null && _marketListModel.IsValid && _marketListModel.MarketList.Id.Equals(selectedId);
        }

        /// <summary>
        /// Never builds a model: it returns true with the cached one only when that model is valid
        /// and its list id equals the path's last id, and otherwise false with null.
        /// </summary>
        public bool TryGetMarketListModel(List<MarketListIdDto> navigationList, out IMarketListModel marketListModel)
        {
            marketListModel = null;

            lock (_instanceLocker)
            {
                var selectedId = navigationList.Last();

                if (IsMarketListModelLoadedAndValid(selectedId))
                {
                    marketListModel = _marketListModel;
                }
            }

            return marketListModel != null;
        }

        /// <summary>
        /// Clearing the field after disposing makes the next GetMarketList build a fresh model
        /// rather than hand back the disposed one.
        /// </summary>
        private void DisposeMarketListModel()
        {
            if (_marketListModel != null)
            {
                _marketListModel.Dispose();
                _marketListModel = null;
            }
        }

        private void ClientOnClientDisposing(object sender, EventArgs eventArgs)
        {
            DisposeMarketListModel();
        }
    }
}
