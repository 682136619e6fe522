/*
 * Implements the snapshot provider with no snapshot, always returning an empty sequence so the
 * stream alone supplies items.
 */
using System.Collections.Generic;
using System.Linq;
using Swan.Api.Model;

namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic
{
  internal class EmptySnapshotProvider<T> : ISnapshotProvider<T>
  {
    public IEnumerable<ApiResponseDto<T>> GetSnapshot()
    {
      return Enumerable.Empty<ApiResponseDto<T>>();
    }
  }
}
