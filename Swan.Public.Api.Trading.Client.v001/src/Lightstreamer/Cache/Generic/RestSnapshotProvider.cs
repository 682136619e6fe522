/*
 * Abstract base for snapshot providers that read over REST. It stores the client context,
 * authentication client and snapshot URI once, so subclasses can use them when they build their
 * snapshot.
 */
using System;
using System.Collections.Generic;
using Swan.Api.Model;
using Swan.Public.Api.Trading.Client.v001.Authentication;

namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic
{
    internal abstract class RestSnapshotProvider<T> : ISnapshotProvider<T>
    {
        protected readonly ISwanClientContext SwanClientContext;
        protected readonly IRestAuthenticationClient RestAuthenticationClient;
        protected readonly Uri SnapshotUri;

        protected RestSnapshotProvider(ISwanClientContext swanClientContext, IRestAuthenticationClient restAuthenticationClient, Uri snapshotUri)
        {
            SwanClientContext = swanClientContext;
            RestAuthenticationClient = restAuthenticationClient;
            SnapshotUri = snapshotUri;
        }

        /// <summary>
        /// Subclasses return the snapshot as a sequence of response wrappers around T.
        /// </summary>
        public abstract IEnumerable<ApiResponseDto<T>> GetSnapshot();
    }
}
