/*
 * Caches orders for one group. The initial list comes from a REST list snapshot at the given URI,
 * and later changes arrive through a Lightstreamer command subscription on the orders group type.
 * Items are keyed by their instruction identifier. The subscription is returned to the manager
 * under the same group type and group id it was obtained with.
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
  internal class OrdersLightstreamerItemCollectionCache
    : LightstreamerItemCollectionCache<InstructionIdentifierDto, OrderDto>
  {
    public OrdersLightstreamerItemCollectionCache( ISwanClientContext swanClientContext, IRestAuthenticationClient restAuthenticationClient, ILightstreamerManager lightstreamerManager, Uri snapshotUri, long groupId, double maxItemUpdatesPerSecond )
      : base( swanClientContext, lightstreamerManager, new RestListSnapshotProvider<OrderDto>( swanClientContext, restAuthenticationClient, snapshotUri ), groupId, maxItemUpdatesPerSecond )
    {
    }

    protected override ILsSubscription<OrderDto> GetSubscription()
    {
      // The group type name serves as the item name, and the update rate is capped by
      // MaxItemUpdatesPerSecond.
      ILsSubscription<OrderDto> subscription = LightstreamerManager.GetCommandSubscription<OrderDto>( GroupType.PublicApiV1Orders, GroupId, GroupType.PublicApiV1Orders.ToString(), new OrderDeserializer(), MaxItemUpdatesPerSecond );
      return subscription;
    }

    protected override InstructionIdentifierDto GetCacheKey( OrderDto item )
    {
      // The instruction identifier is the key, so two orders with equal identifiers share one
      // cache key.
      return item.InstructionIdentifier;
    }

    protected override void ReturnSubscription()
    {
      // Guarded and then nulled, so the subscription is handed back at most once.
      if ( Subscription != null )
      {
        LightstreamerManager.ReturnCommandSubscription( Subscription, GroupType.PublicApiV1Orders, GroupId );
        Subscription = null;
      }
    }
  }
}
