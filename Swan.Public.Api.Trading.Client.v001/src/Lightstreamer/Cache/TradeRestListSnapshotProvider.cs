/*
 * Builds a snapshot of trade client objects from the REST trade list. An inner list provider
 * performs the GET at the same URI. Each returned trade response is then rewrapped with a new
 * TradeClient built from the context, configuration, REST client, Lightstreamer manager and
 * subscription cache held here. The relation, sequence number and links are copied over, and only
 * the content is replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Swan.Api.Client;
using Swan.Api.Client.Exceptions;
using Swan.Api.Client.Instrumentation;
using Swan.Api.Client.Lightstreamer;
using Swan.Api.Model;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic;
using Swan.Public.Api.Trading.Client.v001.Subscriptions;
using Swan.Public.Api.Trading.Client.v001.Trades;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache
{
  internal class TradeRestListSnapshotProvider
    : RestSnapshotProvider<TradeClient>
  {
    private readonly ApiClientConfiguration _configuration;

    private readonly ILightstreamerManager _lightstreamerManager;

    private readonly ISubscriptionCache _subscriptionCache;

    /// <summary>
    /// Fetches the raw trade responses that GetSnapshot converts into client objects.
    /// </summary>
    private readonly RestListSnapshotProvider<TradeDto> _restListSnapshotProvider;

    public TradeRestListSnapshotProvider( ISwanClientContext swanClientContext, ApiClientConfiguration configuration, IRestAuthenticationClient restAuthenticationClient, ILightstreamerManager lightstreamerManager, ISubscriptionCache subscriptionCache, Uri snapshotUri )
      : base( swanClientContext, restAuthenticationClient, snapshotUri )
    {
      _configuration = configuration;
      _lightstreamerManager = lightstreamerManager;
      _subscriptionCache = subscriptionCache;

      // Shares the same REST client and URI given to the base class.
      _restListSnapshotProvider = new RestListSnapshotProvider<TradeDto>( swanClientContext, restAuthenticationClient, snapshotUri );
    }

    public override IEnumerable<ApiResponseDto<TradeClient>> GetSnapshot()
    {
      // The inner provider returns a list, so the REST request runs immediately here and any error
      // is thrown from this call.
      IEnumerable<ApiResponseDto<TradeDto>> tradeDtos = _restListSnapshotProvider.GetSnapshot();

      // Select is deferred, so each enumeration of the result builds fresh TradeClient instances.
      // Enumerating twice yields distinct objects for the same trades.
      IEnumerable<ApiResponseDto<TradeClient>> tradeClients = tradeDtos.Select(
          ar => new ApiResponseDto<TradeClient>(
          ar.Relation,
          new TradeClient(
            SwanClientContext,
            ar.Content,
            _configuration,
            RestAuthenticationClient,
            _lightstreamerManager,
            _subscriptionCache
            ),
          ar.SequenceNumber,
          ar.Links
        ));

      return tradeClients;
    }
  }
}
