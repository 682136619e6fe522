/*
 * Caches market order booking responses streamed through a Lightstreamer command subscription for
 * one group. There is no REST snapshot, so the empty provider is passed to the base, and the
 * collection is fed by the stream alone. Each received message is raised as an Add change. The
 * subscription is obtained from the manager in GetSubscription and handed back to it in
 * ReturnSubscription, using the same group type and group id.
 */
using Swan.Api.Client.Lightstreamer;
using Swan.Api.Client.Lightstreamer.Deserializers;
using Swan.Api.Client.Lightstreamer.Subscriptions;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Deserializers;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Subscriptions;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache
{
  internal class MarketOrderBookingResponseLightstreamerItemCollectionCache
    : LightstreamerItemCollectionCache<long, MarketOrderBookingResponseDto>
  {
    public MarketOrderBookingResponseLightstreamerItemCollectionCache( ISwanClientContext swanClientContext, ILightstreamerManager lightstreamerManager, long groupId, double maxItemUpdatesPerSecond )
      : base( swanClientContext, lightstreamerManager, new EmptySnapshotProvider<MarketOrderBookingResponseDto>(), groupId, maxItemUpdatesPerSecond )
    {
    }

    protected override ILsSubscription<MarketOrderBookingResponseDto> GetSubscription()
    {
      // The group type name doubles as the subscription's item name, and the update rate is capped
      // at MaxItemUpdatesPerSecond.
      ILsSubscription<MarketOrderBookingResponseDto> subscription = LightstreamerManager.GetCommandSubscription<MarketOrderBookingResponseDto>( GroupType.PublicApiV1MarketOrderBookingResponses, GroupId, GroupType.PublicApiV1MarketOrderBookingResponses.ToString(), new MarketOrderBookingResponseDeserializer(), MaxItemUpdatesPerSecond );
      return subscription;
    }

    protected override void OnItemRecieved( LightstreamerMessage<MarketOrderBookingResponseDto> message )
    {
      // Each booking response is reported as a new item with no previous item, whatever its
      // contents.
      var e = new ItemCollectionChangedEventArgs<MarketOrderBookingResponseDto>( message.Item, null, ItemCollectionAction.Add );
      OnItemCollectionChanged( e );
    }

    protected override long GetCacheKey( MarketOrderBookingResponseDto item )
    {
      // Every item yields the same key, 0.
      return 0;
    }

    protected override void ReturnSubscription()
    {
      // The null check and the reset below make repeated calls safe: the subscription is returned
      // to the manager only once.
      if ( Subscription != null )
      {
        LightstreamerManager.ReturnCommandSubscription( Subscription, GroupType.PublicApiV1MarketOrderBookingResponses, GroupId );
        Subscription = null;
      }
    }
  }
}
