/*
 * Caches order booking responses streamed through a Lightstreamer command subscription for one
 * group, with no REST snapshot, because the empty snapshot provider is supplied. Each received
 * message is raised as an Add change with no previous item. The subscription is taken from the
 * manager and later returned to it under the same group type and group id.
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
  internal class OrderBookingResponseLightstreamerItemCollectionCache
    : LightstreamerItemCollectionCache<long, OrderBookingResponseDto>
  {
    public OrderBookingResponseLightstreamerItemCollectionCache( ISwanClientContext swanClientContext, ILightstreamerManager lightstreamerManager, long groupId, double maxItemUpdatesPerSecond )
      : base( swanClientContext, lightstreamerManager, new EmptySnapshotProvider<OrderBookingResponseDto>(), groupId, maxItemUpdatesPerSecond )
    {
    }

    protected override ILsSubscription<OrderBookingResponseDto> GetSubscription()
    {
      // The group type's name is used as the item name, and updates are limited to
      // MaxItemUpdatesPerSecond.
      ILsSubscription<OrderBookingResponseDto> subscription = LightstreamerManager.GetCommandSubscription<OrderBookingResponseDto>( GroupType.PublicApiV1OrderBookingResponses, GroupId, GroupType.PublicApiV1OrderBookingResponses.ToString(), new OrderBookingResponseDeserializer(), MaxItemUpdatesPerSecond );
      return subscription;
    }

    protected override void OnItemRecieved( LightstreamerMessage<OrderBookingResponseDto> message )
    {
      // Every message is reported as an addition; no previous item is looked up.
      var e = new ItemCollectionChangedEventArgs<OrderBookingResponseDto>( message.Item, null, ItemCollectionAction.Add );
      OnItemCollectionChanged( e );
    }

    protected override long GetCacheKey( OrderBookingResponseDto item )
    {
      // Every item yields the constant key 0.
      return 0;
    }

    protected override void ReturnSubscription()
    {
      // Clearing the field after returning it makes a second call a no-op.
      if ( Subscription != null )
      {
        LightstreamerManager.ReturnCommandSubscription( Subscription, GroupType.PublicApiV1OrderBookingResponses, GroupId );
        Subscription = null;
      }
    }
  }
}
