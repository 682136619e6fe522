/*
 * Caches account resource items keyed by client account id. The cache is seeded from a REST
 * snapshot at the given URI and updated by a streamed command subscription for one group id. The
 * overrides tell the generic base cache how to open that stream, how to key each item and how to
 * hand the stream back.
 */
using System;
using Swan.Api.Client.Lightstreamer;
using Swan.Api.Client.Lightstreamer.Subscriptions;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Deserializers;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Subscriptions;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache
{
    internal class AccountResourcesLightstreamerItemCollectionCache : LightstreamerItemCollectionCache<long, AccountResourcesDto>
    {
        public AccountResourcesLightstreamerItemCollectionCache(ISwanClientContext swanClientContext, IRestAuthenticationClient restAuthenticationClient,
                    ILightstreamerManager lightstreamerManager, Uri snapshotUri,
                    long groupId, double maxItemUpdatesPerSecond)
            : base(swanClientContext, lightstreamerManager, new RestItemSnapshotProvider<AccountResourcesDto>(swanClientContext, restAuthenticationClient, snapshotUri), groupId, maxItemUpdatesPerSecond)
        {
        }

        protected override ILsSubscription<AccountResourcesDto> GetSubscription()
        {
            // Requests a command subscription on the account-resources group, named by the enum's
            // string form, with a new deserializer and the configured update-rate cap.
            var subscription = LightstreamerManager.GetCommandSubscription<AccountResourcesDto>(GroupType.PublicApiV1AccountResources, GroupId, GroupType.PublicApiV1AccountResources.ToString(),
                        new AccountResourcesDeserializer(),
                        MaxItemUpdatesPerSecond);

            return subscription;
        }

        protected override long GetCacheKey(AccountResourcesDto item)
        {
            return item.ClientAccountId;
        }

        protected override void ReturnSubscription()
        {
            if (Subscription != null)
            {
                LightstreamerManager.ReturnCommandSubscription(Subscription, GroupType.PublicApiV1AccountResources, GroupId);
                // Clearing the field makes a repeated call do nothing, rather than returning the
                // same subscription twice.
                Subscription = null;
            }
        }
    }
}
