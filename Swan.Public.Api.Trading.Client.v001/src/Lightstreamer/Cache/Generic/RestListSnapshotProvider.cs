/*
 * Fetches a collection snapshot in one authenticated REST GET, deserialized as a list of response
 * wrappers, and logs the URI and the item count.
 */
using System;
using System.Collections.Generic;
using Swan.Api.Client;
using Swan.Api.Client.Instrumentation;
using Swan.Api.Model;
using Swan.Public.Api.Trading.Client.v001.Authentication;

namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic
{
  internal class RestListSnapshotProvider<T>
    : RestSnapshotProvider<T>
  {
    public RestListSnapshotProvider( ISwanClientContext swanClientContext, IRestAuthenticationClient restAuthenticationClient, Uri snapshotUri )
      : base( swanClientContext, restAuthenticationClient, snapshotUri )
    {
    }

    public override IEnumerable<ApiResponseDto<T>> GetSnapshot()
    {
      SwanClientContext.Log( LoggingLevel.Verbose, "GetSnapshot() for {0} using Url {1}", typeof( T ), SnapshotUri );

      // Unlike the single-item provider, errors are not caught here, and a 404 propagates to the
      // caller. The count log on the next line requires a non-null result.
      List<ApiResponseDto<T>> result = RestAuthenticationClient.Get<List<ApiResponseDto<T>>>( SnapshotUri );

      SwanClientContext.Log( LoggingLevel.Verbose, "GetSnapshot() finished with {0} items", result.Count );

      return result;
    }
  }
}
