namespace Swan.Public.Api.Trading.Client.v001.Accounts
{
    using System;
    using Authentication;
    using Lightstreamer;
    using Lightstreamer.Cache;
    using Lightstreamer.Cache.Generic;
    using Swan.Api.Client.Lightstreamer;
    using Model.v001;

    internal class AccountClient : AccountDto, IAccount
    {
        /// <summary>
        /// Guards the cache, the listener delegate and the disposed flag.
        /// </summary>
        private readonly object _instanceLocker = new object();
        private readonly ISwanClientContext _swanClientContext;
        private readonly ApiClientConfiguration _configuration;
        private readonly IRestAuthenticationClient _restAuthenticationClient;
        private readonly ILightstreamerManager _lightstreamerManager;
        private AccountResourcesLightstreamerItemCollectionCache _accountResourcesCollectionCache;
        private EventHandler<AccountResourcesUpdatedEventArgs> _accountResourcesUpdated;
        private bool _isDisposed;

        internal AccountClient(ISwanClientContext swanClientContext, AccountDto account, ApiClientConfiguration configuration, IRestAuthenticationClient restAuthenticationClient, ILightstreamerManager lightstreamerManager) 
            : base(account)
        {
            this._swanClientContext = swanClientContext;
            this._configuration = configuration;
            this._restAuthenticationClient = restAuthenticationClient;
            this._lightstreamerManager = lightstreamerManager;
        }

        ~AccountClient()
        {
        }

        public AccountResourcesDto Resources
        {
            get
            {
                lock (this._instanceLocker)
                {
                    if (this._isDisposed)
                    {
                        throw new ObjectDisposedException("Client has been disposed");
                    }
                    // A read opens the stream if none is open. It stays open until the last
                    // listener is removed or the client is disposed.
                    this.EnsureSubscribed();
                    var accountResourcesList = this._accountResourcesCollectionCache.Items;
                    // Only the first cached item is returned; an empty cache returns null.
                    var result = accountResourcesList.Count > 0 ? accountResourcesList[0] : null;

                    return result;
                }
            }
        }

        public bool CanTrade => this._restAuthenticationClient.CanTrade;
        public bool CanPlaceOrder => this._restAuthenticationClient.CanPlaceOrder;

        public event EventHandler<AccountResourcesUpdatedEventArgs> AccountResourcesUpdated
        {
            add
            {
                lock (this._instanceLocker)
                {
                    if (this._isDisposed)
                    {
                        throw new ObjectDisposedException("Client has been disposed");
                    }
                    this.EnsureSubscribed();
                    this._accountResourcesUpdated += value;
                }
            }
            remove
            {
                lock (this._instanceLocker)
                {
                    // Removal still works after disposal. With no cache left, the unsubscribe
                    // check does nothing.
                    this._accountResourcesUpdated -= value;
                    // Removing the last listener closes the stream, even if Resources was read
                    // earlier. A later read or add opens a new one.
                    this.CheckUnsubscribe();
                }
            }
        }

        public event EventHandler<AccountDisposingEventArgs> AccountDisposing;

        private void OnAccountDisposing()
        {
            this.AccountDisposing?.Invoke(this, new AccountDisposingEventArgs(this));
        }

        /// <summary>
        /// Call this within lock
        /// </summary>
        private void EnsureSubscribed()
        {
            if (this._accountResourcesCollectionCache == null)
            {
                // The configured account base URI with "/Resources" appended. The account is
                // chosen by Id below.
                var itemDataAdapterUri = new Uri($"{this._configuration.AccountClientConfiguration.BaseUri}/Resources");
                this._accountResourcesCollectionCache = new AccountResourcesLightstreamerItemCollectionCache
                    (this._swanClientContext, this._restAuthenticationClient, this._lightstreamerManager, itemDataAdapterUri, this.Id, this._configuration.ClientSettings.IndividualMaxItemUpdatesPerSecond);
                this._accountResourcesCollectionCache.CollectionChanged += OnAccountResourcesCollectionChanged;
            }
        }

        private void OnAccountResourcesCollectionChanged(object sender, ItemCollectionChangedEventArgs<AccountResourcesDto> eventArgs)
        {
            // Listeners get only the changed item, not the whole collection.
            this._accountResourcesUpdated?.Invoke(this, new AccountResourcesUpdatedEventArgs(eventArgs.Item));
        }

        /// <summary>
        /// Call this within lock
        /// </summary>
        private void CheckUnsubscribe()
        {
            if (this._accountResourcesUpdated == null)
            {
                this.EnsureUnsubscribed();
            }
        }

        private void EnsureUnsubscribed()
        {
            if (this._accountResourcesCollectionCache != null)
            {
                // Detach before disposing so the closing cache no longer calls into this client.
                this._accountResourcesCollectionCache.CollectionChanged -= OnAccountResourcesCollectionChanged;
                this._accountResourcesCollectionCache.Dispose();
                this._accountResourcesCollectionCache = null;
            }
        }

        public void Dispose()
        {
            lock (this._instanceLocker)
            {
                if (this._isDisposed)
                {
                    return;
                }
                // Disposing listeners run under the lock, while the stream is still open and
                // before the disposed flag is set.
                this.OnAccountDisposing();
                this.EnsureUnsubscribed();
                // Set last. A repeated Dispose returns at the check above.
                this._isDisposed = true;
            }
        }
    }
}
