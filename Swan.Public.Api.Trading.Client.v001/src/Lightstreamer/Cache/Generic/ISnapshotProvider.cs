/*
 * Supplies a snapshot of items of type T, each wrapped in an API response.
 */
using System.Collections.Generic;
using Swan.Api.Model;

namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic
{
    internal interface ISnapshotProvider<T>
    {
        IEnumerable<ApiResponseDto<T>> GetSnapshot();
    }
}
