/*
 * Fetches a single object over an authenticated REST GET and wraps it as a one-element snapshot. A
 * 404 response produces an empty snapshot instead of an error, and any other client error is
 * rethrown. Verbose logging is written before and after the request.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Swan.Api.Client;
using Swan.Api.Client.Exceptions;
using Swan.Api.Client.Instrumentation;
using Swan.Api.Model;
using Swan.Public.Api.Trading.Client.v001.Authentication;

namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic
{
  internal class RestItemSnapshotProvider<T> : RestSnapshotProvider<T>
  {
    public RestItemSnapshotProvider( ISwanClientContext swanClientContext, IRestAuthenticationClient restAuthenticationClient, Uri snapshotUri )
      : base( swanClientContext, restAuthenticationClient, snapshotUri )
    {
    }

    // works for items with single object and not a collection
    public override IEnumerable<ApiResponseDto<T>> GetSnapshot()
    {
      // The capacity is 1 because at most one response is added.
      List<ApiResponseDto<T>> result = new List<ApiResponseDto<T>>( 1 );

      SwanClientContext.Log( LoggingLevel.Verbose, "GetSnapshot() for {0} using Url {1}", typeof( T ), SnapshotUri );

      try
      {
        var ar = RestAuthenticationClient.Get<ApiResponseDto<T>>( SnapshotUri );
        result.Add( ar );
      }
      catch ( ClientException e )
      {
        // A missing resource (404) means an empty snapshot, so the method returns zero items; any
        // other status propagates to the caller.
        if ( e.StatusCode != HttpStatusCode.NotFound )
        {
          throw;
        }
      }

      SwanClientContext.Log( LoggingLevel.Verbose, "GetSnapshot() finished with {0} items", result.Count );

      return result;
    }
  }
}
