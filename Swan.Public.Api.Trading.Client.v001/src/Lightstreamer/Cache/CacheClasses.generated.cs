#pragma warning disable 1591
using System;
using System.Linq;
using Swan.Api.Model;
using Swan.Api.Client;
using Swan.Api.Client.Extensions;
using Swan.Api.Client.Lightstreamer;
using Lightstreamer.DotNet.Client;
using Swan.Api.Client.Lightstreamer.Deserializers;
using Swan.Api.Client.Lightstreamer.Subscriptions;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Client.v001;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Subscriptions;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Deserializers;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace  Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache
{
		#region LinkedOrdersLightstreamerItemCollectionCache

	/// <summary>
	/// This class is used to fetch a list of order.
	/// </summary>
	internal  class LinkedOrdersLightstreamerItemCollectionCache : LightstreamerItemCollectionCache<InstructionIdentifierDto, OrderDto>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LinkedOrdersLightstreamerItemCollectionCache" /> class.
		/// </summary>
		/// <param name="swanClientContext">The swan client context.</param>
		/// <param name="restAuthenticationClient">The REST authentication client.</param>
		/// <param name="lightstreamerManager">The lightstreamer lightstreamer manager.</param>
		/// <param name="snapshotUri">The snapshot URI.</param>
		/// <param name="groupId">The group ID to be used for the subscription.</param>
		/// <param name="maxItemUpdatesPerSecond">The maximum updates received per second.</param>
		public LinkedOrdersLightstreamerItemCollectionCache(ISwanClientContext swanClientContext, IRestAuthenticationClient restAuthenticationClient, ILightstreamerManager lightstreamerManager, Uri snapshotUri, long groupId, double maxItemUpdatesPerSecond)
			: base(swanClientContext, lightstreamerManager, new RestListSnapshotProvider<OrderDto>(swanClientContext, restAuthenticationClient, snapshotUri), groupId, maxItemUpdatesPerSecond)
		{ }

		/// <summary>
		/// Gets the lightstreamer subscription.
		/// </summary>
		protected override ILsSubscription<OrderDto> GetSubscription()
		{
			// The same group type is passed again as a string name, and must match the group type
			// given to ReturnCommandSubscription so the shared command subscription is handed back
			// to the same slot.
			var subscription = this.LightstreamerManager.GetCommandSubscription(GroupType.PublicApiV1OrdersByTrade, this.GroupId, GroupType.PublicApiV1OrdersByTrade.ToString(), new OrderDeserializer(), this.MaxItemUpdatesPerSecond);
			return subscription;
		}

		/// <summary>
		/// Gets the item key.
		/// </summary>
		protected override InstructionIdentifierDto GetCacheKey(OrderDto item) { return item.InstructionIdentifier; }

		/// <summary>
		/// Frees the subscription.
		/// </summary>
		protected override void ReturnSubscription()
		{
			// Null is the marker for "already returned", so a second call does nothing rather than
			// returning the same subscription twice.
			if (this.Subscription != null)
			{
				LightstreamerManager.ReturnCommandSubscription(this.Subscription, GroupType.PublicApiV1OrdersByTrade, this.GroupId);
				// The field is cleared after the hand-back so later calls see nothing left to
				// free.
				this.Subscription = null;
			}
		}
	}

		#endregion
		#region TradeBookingResponseLightstreamerItemCollectionCache

	// 
	// The Lightstreamer trade booking response item collection cache can be accessed to get a list of the pending trade booking responses
	// received from the server.

	internal  class TradeBookingResponseLightstreamerItemCollectionCache : LightstreamerItemCollectionCache<long, TradeBookingResponseDto>
	{
		/// <summary>
		/// No REST snapshot is taken because responses only exist once they are streamed, so the
		/// collection starts empty and fills only from live updates.
		/// </summary>
		public TradeBookingResponseLightstreamerItemCollectionCache(ISwanClientContext swanClientContext, ILightstreamerManager lightstreamerManager, long groupId, double maxItemUpdatesPerSecond)
			: base(swanClientContext, lightstreamerManager, new EmptySnapshotProvider<TradeBookingResponseDto>(), groupId, maxItemUpdatesPerSecond) { }
		/// <summary>
		/// Gets the command subscription.
		/// </summary>
		protected override ILsSubscription<TradeBookingResponseDto> GetSubscription()
		{
			// Group type, group ID and deserializer here must stay in step with
			// ReturnSubscription, which hands the subscription back under the same group type and
			// ID.
			var subscription = this.LightstreamerManager.GetCommandSubscription<TradeBookingResponseDto>(GroupType.PublicApiV1TradeBookingResponses, this.GroupId, GroupType.PublicApiV1TradeBookingResponses.ToString(), new TradeBookingResponseDeserializer(), this.MaxItemUpdatesPerSecond);
			return subscription;
		}

		/// <summary>
		/// Called when item is received.
		/// </summary>
		protected override void OnItemRecieved(LightstreamerMessage<TradeBookingResponseDto> message)
		{
			// Each response is raised as an Add with no previous item, so every message reaches
			// listeners as new, even if an equal one came before.
			var e = new ItemCollectionChangedEventArgs<TradeBookingResponseDto>(message.Item, null, ItemCollectionAction.Add);
			this.OnItemCollectionChanged(e);
		}

		/// <summary>
		/// Gets the item key.
		/// </summary>
		protected override long GetCacheKey(TradeBookingResponseDto item) { return default(long); }

		/// <summary>
		/// Frees the subscription.
		/// </summary>
		protected override void ReturnSubscription()
		{
			if (this.Subscription != null)
			{
				// The group type and ID must be the same pair used in GetSubscription, or the
				// subscription is handed back under the wrong key.
				LightstreamerManager.ReturnCommandSubscription(this.Subscription, GroupType.PublicApiV1TradeBookingResponses, this.GroupId);
				this.Subscription = null;
			}
		}
	}

		#endregion
}
#pragma warning restore 1591
