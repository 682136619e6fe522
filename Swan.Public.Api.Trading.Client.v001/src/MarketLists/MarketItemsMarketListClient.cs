using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Swan.Api.Client.Exceptions;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.Prices;
using Swan.Public.Api.Trading.Client.v001.Subscriptions;
using Swan.Public.Api.Trading.Client.v001.Subscriptions.Market;
using Swan.Public.Api.Trading.Client.v001.Subscriptions.MarketList;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.MarketLists
{
	internal abstract class MarketItemsMarketListClient : MarketListDto, IMarketList
	{
		protected readonly ISwanClientContext SwanClientContext;
		protected readonly ApiClientConfiguration Configuration;
		protected readonly IRestAuthenticationClient RestAuthenticationClient;
		protected readonly ISubscriptionCache SubscriptionCache;

		protected abstract List<MarketSummaryDto> GetMarkets();

		protected readonly object InstanceLocker = new object();

		protected List<MarketSummaryDto> Markets;
		private bool _isDisposed;
		private event EventHandler<MarketListDisposingEventArgs> MarketListDisposingEvent;
		private IMarketListItemsSubscription _marketListItemsSubscription;

		internal MarketItemsMarketListClient(
			ISwanClientContext swanClientContext,
			MarketListIdDto id, string name,
			bool isDefault,
			ApiClientConfiguration configuration,
			IRestAuthenticationClient restAuthenticationClient, ISubscriptionCache subscriptionCache)
			: base(id, name, isDefault, null, null)
		{
			SwanClientContext = swanClientContext;

			Configuration = configuration;
			RestAuthenticationClient = restAuthenticationClient;
			SubscriptionCache = subscriptionCache;
		}

		~MarketItemsMarketListClient()
		{
		}

		#region IMarketList Members

		public IEnumerable<IMarketList> Children
		{
			// This list type never has child lists.
			get { return Enumerable.Empty<IMarketList>(); }
		}

		#endregion

		#region IEnumerable<MarketSummaryDto> Members

		/// <summary>
		/// Callers hold InstanceLocker. Loads only while Markets is null, so an empty list counts
		/// as loaded and GetMarkets is not called again.
		/// </summary>
		private void EnsureMarketsPopulated()
		{
			if (Markets == null)
			{
				Markets = GetMarkets();
			}
		}

		public IEnumerator<MarketSummaryDto> GetEnumerator()
		{
			lock (InstanceLocker)
			{
				if (HasSubscribed())
				{
					// Once subscribed, enumerate the subscription's markets instead of the
					// snapshot that GetMarkets loaded.
					return _marketListItemsSubscription.Markets.GetEnumerator();
				}
				else
				{
					EnsureMarketsPopulated();

					return Markets.GetEnumerator();
				}
			}
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion

		public IMarket GetMarket(int id)
		{
			try
			{
				var subscription = SubscriptionCache.GetSubscription<IMarketSubscription>(id);

				IMarket market;

				// Market is read under the subscription's own lock, not InstanceLocker.
				lock (subscription)
				{
					market = subscription.Market;
				}

				return market;
			}
			catch (ClientException clientException)
			{
				// Only NotFound becomes MarketNotFoundException; other client errors are rethrown
				// unchanged.
				if (clientException.StatusCode == HttpStatusCode.NotFound)
				{
					throw new MarketNotFoundException("Market not found and may have been removed", id);
				}

				throw;
			}
		}

		#region IMarketListEvents Members

		public event EventHandler<MarketListCollectionChangedEventArgs> MarketListCollectionChanged
		{
			add => MarketListItemsSubscription.MarketListCollectionChanged += value;
			remove => MarketListItemsSubscription.MarketListCollectionChanged -= value;
		}

		public event EventHandler<MarketSummaryChangedEventArgs> MarketChanged
		{
			add => MarketListItemsSubscription.MarketChanged += value;
			remove => MarketListItemsSubscription.MarketChanged -= value;
		}

		public event EventHandler<PriceSummaryChangedEventArgs> PriceChanged
		{
			add => MarketListItemsSubscription.PriceChanged += value;
			remove => MarketListItemsSubscription.PriceChanged -= value;
		}

		public event EventHandler<MarketListDisposingEventArgs> MarketListDisposing
		{
			add => MarketListDisposingEvent += value;
			remove => MarketListDisposingEvent -= value;
		}

		#endregion

		#region IMarketListSubscribe Members

		protected IMarketListItemsSubscription MarketListItemsSubscription
		{
			get
			{
				lock (InstanceLocker)
				{
					// Created on first use by any of the event accessors, including remove.
					if (_marketListItemsSubscription == null)
					{
						EnsureMarketsPopulated();

						// The subscription covers only the markets loaded at this point.
						var marketIds = Markets.Select(m => (long)m.Id).ToArray();

						_marketListItemsSubscription =
							SubscriptionCache.GetSubscription<IMarketListItemsSubscription>(marketIds);
					}

					return _marketListItemsSubscription;
				}
			}
		}

		protected bool HasSubscribed()
		{
			lock (InstanceLocker)
			{
				return _marketListItemsSubscription != null;
			}
		}

		#endregion

		private void OnMarketListDisposing()
		{
			MarketListDisposingEvent?.Invoke(
				this, new MarketListDisposingEventArgs(this));
		}

		#region IDisposable Members

		public void Dispose()
		{
			lock (InstanceLocker)
			{
				// Repeated Dispose calls do nothing and do not raise MarketListDisposing again.
				if (_isDisposed)
				{
					return;
				}

				// Raised before the subscription is returned, so handlers run while the list is
				// still subscribed.
				OnMarketListDisposing();

				if (_marketListItemsSubscription != null)
				{
					SubscriptionCache.ReturnSubscription(_marketListItemsSubscription);
					// Cleared so HasSubscribed reports false and enumeration falls back to
					// Markets.
					_marketListItemsSubscription = null;
				}

				_isDisposed = true;
			}
		}

		#endregion
	}
}
