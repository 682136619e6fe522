/*
 * Caches trades for one group. The initial list comes from a REST list snapshot at the given URI,
 * and later changes arrive through a Lightstreamer command subscription on the trades group type.
 * Items are keyed by instruction identifier. The subscription obtained in GetSubscription is
 * returned to the manager with the matching group type and group id.
 */
using System;
using Swan.Api.Client.Lightstreamer;
using Swan.Api.Client.Lightstreamer.Deserializers;
using Swan.Api.Client.Lightstreamer.Subscriptions;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Deserializers;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Subscriptions;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache
{
  internal class TradesLightstreamerItemCollectionCache
    : LightstreamerItemCollectionCache<InstructionIdentifierDto, TradeDto>
  {
    public TradesLightstreamerItemCollectionCache( ISwanClientContext swanClientContext, IRestAuthenticationClient restAuthenticationClient, ILightstreamerManager lightstreamerManager, Uri snapshotUri, long groupId, double maxItemUpdatesPerSecond )
      : base( swanClientContext, lightstreamerManager, new RestListSnapshotProvider<TradeDto>( swanClientContext, restAuthenticationClient, snapshotUri ), groupId, maxItemUpdatesPerSecond )
    {
    }

    protected override ILsSubscription<TradeDto> GetSubscription()
    {
      // The group type name is reused as the item name, and updates are limited to
      // MaxItemUpdatesPerSecond.
      ILsSubscription<TradeDto> subscription = LightstreamerManager.GetCommandSubscription<TradeDto>( GroupType.PublicApiV1Trades, GroupId, GroupType.PublicApiV1Trades.ToString(), new TradeDeserializer(), MaxItemUpdatesPerSecond );
      return subscription;
    }

    protected override InstructionIdentifierDto GetCacheKey( TradeDto item )
    {
      // Trades with equal instruction identifiers map to the same cache key.
      return item.InstructionIdentifier;
    }

    protected override void ReturnSubscription()
    {
      // The null check and the reset below ensure the subscription is returned only once.
      if ( Subscription != null )
      {
        LightstreamerManager.ReturnCommandSubscription( Subscription, GroupType.PublicApiV1Trades, GroupId );
        Subscription = null;
      }
    }
  }
}
