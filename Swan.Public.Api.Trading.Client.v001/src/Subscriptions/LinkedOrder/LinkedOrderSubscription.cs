/*
 * Builds a subscription to one order that belongs to a trade. It reuses the base order
 * subscription's workflow and replaces only the cache key and the REST address, which is nested
 * under the trade.
 */
using System;
using Swan.Api.Client.Lightstreamer;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Client.v001.Subscriptions.Order;
using Swan.Public.Api.Trading.Model.v000;

namespace Swan.Public.Api.Trading.Client.v001.Subscriptions.LinkedOrder
{       
    /// <summary>
    /// Provides updates for a particular linked order.
    /// Multiple instances for the same linked order would be shared.
    /// </summary>    
    internal class LinkedOrderSubscription : OrderSubscription, ILinkedOrderSubscription
    {
        private readonly LinkedOrderId _linkedOrderId;

        public LinkedOrderSubscription(ISwanClientContext swanClientContext, ApiClientConfiguration configuration, IRestAuthenticationClient restAuthenticationClient, ILightstreamerManager lightstreamerManager, ISubscriptionCache subscriptionCache, LinkedOrderId linkedOrderId)
            :base(swanClientContext, configuration, restAuthenticationClient, lightstreamerManager, subscriptionCache, linkedOrderId.OrderId)
        {
            _linkedOrderId = linkedOrderId;
        }

        /// <summary>
        /// Returns the whole linked id, trade and order together, rather than the order id alone
        /// that was given to the base.
        /// </summary>
        public override object Key
        {
            get { return _linkedOrderId; }
        }

        protected override Uri GetOrderUri()
        {
            // The configured base address is followed by the trade and order surrogate ids; with
            // base B, trade 7 and order 9 this gives B/7/Orders/9.
            var uri = new Uri(string.Format("{0}/{1}/Orders/{2}", Configuration.TradesClientConfiguration.BaseUri, _linkedOrderId.TradeId.SurrogateId, _linkedOrderId.OrderId.SurrogateId));
            return uri;
        }
    }
}
