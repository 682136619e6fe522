/*
 * Produces an order snapshot whose entries are OrderClient objects rather than bare order DTOs. It
 * hands the fetching to a list snapshot provider on the same URI. It then wraps each order with
 * the context, configuration, authentication client and subscription cache held here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Swan.Api.Model;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic;
using Swan.Public.Api.Trading.Client.v001.Orders;
using Swan.Public.Api.Trading.Client.v001.Subscriptions;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache
{
    internal class OrderRestListSnapshotProvider : RestSnapshotProvider<OrderClient>  
    {
        private readonly ApiClientConfiguration _configuration;
        private readonly ISubscriptionCache _subscriptionCache;
        private readonly RestListSnapshotProvider<OrderDto> _restListSnapshotProvider;

        public OrderRestListSnapshotProvider(ISwanClientContext swanClientContext, ApiClientConfiguration configuration,
            IRestAuthenticationClient restAuthenticationClient, ISubscriptionCache subscriptionCache, Uri snapshotUri)
            : base(swanClientContext, restAuthenticationClient, snapshotUri)
        {
            _configuration = configuration;
            _subscriptionCache = subscriptionCache;
            _restListSnapshotProvider = new RestListSnapshotProvider<OrderDto>(swanClientContext, restAuthenticationClient, snapshotUri);
        }

        public override IEnumerable<ApiResponseDto<OrderClient>> GetSnapshot()
        {
            var orders = _restListSnapshotProvider.GetSnapshot();
            // Select is deferred, so OrderClient instances are built only when the result is
            // enumerated, and built again on each enumeration. Each source response's relation,
            // sequence number and links are carried over unchanged.
            var orderClients = orders.Select(ar => 
                new ApiResponseDto<OrderClient>(ar.Relation, new OrderClient(SwanClientContext, ar.Content, _configuration, RestAuthenticationClient, _subscriptionCache), ar.SequenceNumber, ar.Links));

            return orderClients;
        }   
    }
}
