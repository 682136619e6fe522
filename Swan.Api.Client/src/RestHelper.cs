/*
 * Builds HttpWebRequest objects and reads their JSON responses. CreateRequest sets the method,
 * accept type, no-cache policy, timeout and headers. It optionally gzips a body and writes it
 * while a timer stands ready to abort the request. GetResponseObject runs the same kind of abort
 * timer around GetResponse and deserializes the body, which GetResponseStream decompresses
 * according to Content-Encoding. GetResponseData reads an error or other body as a string.
 * Overloads without a context pass null for it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Swan.Api.Client.Extensions;
using Swan.Api.Client.Instrumentation;

namespace Swan.Api.Client 
{
    internal class RestHelper 
    {
        public const string ContentTypeJson = "application/json";
        /// <summary>
        /// Milliseconds: 60000. The value is used both as HttpWebRequest.Timeout and as the due
        /// time of the abort timers.
        /// </summary>
        public const int DefaultTimeout = 1 * 60 * 1000; // 1 Minutes

        /// <summary>
        /// Each name becomes the HTTP method through ToString().ToUpper(); for example, Delete
        /// becomes "DELETE".
        /// </summary>
        public enum Verb
        {
            Get,
            Post,
            Put,
            Delete
        }

        /// <summary>
        /// <param name="data">JSON serialized version of the data object that will be sent in the body of the POST request, if any</param>
        /// </summary>
        public static HttpWebRequest CreateRequest(Uri uri, Verb verb = Verb.Get, string accept = ContentTypeJson, string data = null, string contentType = ContentTypeJson, Dictionary<string, string> headers = null, int timeout = DefaultTimeout, bool gzip = true)
        {
            return CreateRequest(null, uri, verb, accept, data, contentType, headers, timeout, gzip);
        }

        /// <summary>
        /// <param name="data">JSON serialized version of the data object that will be sent in the body of the POST request, if any</param>
        /// </summary>
        public static HttpWebRequest CreateRequest(ISwanClientContext swanClientContext, Uri uri, Verb verb = Verb.Get, string accept = ContentTypeJson, string data = null, string contentType = ContentTypeJson, Dictionary<string, string> headers = null, int timeout = DefaultTimeout, bool gzip = true)
        {
            // A body on GET is rejected before any request object is created. The other verbs may
            // carry data.
            if (verb == Verb.Get && data != null)
            {
                throw new ArgumentException("GET cannot have a payload");
            }

            var req = (HttpWebRequest)WebRequest.Create(uri);
            req.Method = verb.ToString().ToUpper();
            req.Accept = accept;

            // NoCacheNoStore means every call goes to the server, and its response is not stored.
            var cachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);
            req.CachePolicy = cachePolicy;

            req.Timeout = timeout;

            if (headers != null)
            {
                foreach (KeyValuePair<string, string> kvp in headers)
                {
                    // Caller headers are copied as given, for example RestClient's
                    // X-API-DeleteMetadata header.
                    req.Headers.Add(kvp.Key, kvp.Value);
                }
            }

            if (gzip)
            {
                // This only advertises compressed responses. GetResponseStream decompresses them
                // on the way back.
                req.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip, deflate");
            }

            if (data != null)
            {
                req.ContentType = contentType;
                var utf8Encoding = new UTF8Encoding();
                byte[] bytes = utf8Encoding.GetBytes(data);

                if (gzip)
                {
                    var ms = new MemoryStream();
                    // The GZipStream must be disposed before ms.ToArray, because disposing it
                    // writes the final gzip block. ToArray still works on the closed MemoryStream.
                    using (var gzipWriteStream = new GZipStream(ms, CompressionMode.Compress))
                    {
                        gzipWriteStream.Write(bytes, 0, bytes.Length);
                    }

                    bytes = ms.ToArray();

                    req.Headers.Add(HttpRequestHeader.ContentEncoding, "gzip");
                }

                // ContentLength is set from the final byte count, which is the compressed size
                // when gzip is on.
                req.ContentLength = bytes.Length;

                // This is a one-shot timer with an infinite period. If opening the stream or
                // writing the body takes longer than req.Timeout, the callback aborts the request.
                var requestTimeoutTimer = new Timer(RequestTimeoutCallback, req, req.Timeout, Timeout.Infinite);

                PerformanceReporter.Reporter.Log("About to open connection and send request data to {0}", uri);
                using (Stream stream = req.GetRequestStream()) stream.Write(bytes, 0, bytes.Length);
                PerformanceReporter.Reporter.Log("Request data sent to {0}", uri);

                // The write has completed, so the pending abort is cancelled before the timer is
                // released.
                requestTimeoutTimer.Change(Timeout.Infinite, Timeout.Infinite);
                requestTimeoutTimer.Dispose();
            }
            else if (req.Method != "GET")
            {
                // A non-GET request without data, such as a DELETE, still sends an explicit zero
                // length.
                req.ContentType = contentType;
                req.ContentLength = 0;
            }

            // The header lines are flattened onto one log line; for example, "A: 1\r\nB: 2\r\n"
            // becomes "A: 1, B: 2, ".
            string copyPasteFriendlyHeaders = req.Headers.ToString().Replace("\r\n", ", ");
            // Logs through swanClientContext; the overloads that pass a null context log to the
            // console.
            swanClientContext.Log(LoggingLevel.Information, "{0} {1} Request Headers: {2}", verb, uri, copyPasteFriendlyHeaders);

            return req;
        }

        private static void RequestTimeoutCallback(object state)
        {
            // The state is the request handed to the Timer constructor when the timer was created.
            var request = (HttpWebRequest)state;

            // Note does not directly cancel the request but results in a WebException being thrown
            request.Abort();
        }

        public static T GetResponseObject<T>(HttpWebRequest request)
        {
            return GetResponseObject<T>(null, request);
        }

        public static T GetResponseObject<T>(ISwanClientContext swanClientContext, HttpWebRequest request)
        {
            // default(T) is returned when GetResponse yields something that is not an
            // HttpWebResponse.
            T response = default(T);

            // The timer is stopped only after the using block, so the abort deadline also covers
            // reading and deserializing the body.
            var requestTimeoutTimer = new Timer(RequestTimeoutCallback, request, request.Timeout, Timeout.Infinite);

            using (var httpResponse = request.GetResponse() as HttpWebResponse)
            {
                Type type = typeof(T);
                // This builds a readable name for performance logs. Only the first generic
                // argument is shown: List<Foo> gives "List`1<Foo>", and Dictionary<string, int>
                // gives "Dictionary`2<String>".
                string typeName = type.IsGenericType ? type.Name + "<" + type.GetGenericArguments().First().Name + ">" : type.Name;
                PerformanceReporter.Reporter.Log("Response data {0} retrieved", typeName);

                if (httpResponse != null)
                {
                    Log(swanClientContext, httpResponse);

                    using (Stream stream = GetResponseStream(httpResponse))
                    {
                        response = stream.FromJson<T>();
                        PerformanceReporter.Reporter.Log("Deserialization of {0} complete.", typeName);
                    }
                }
            }

            requestTimeoutTimer.Change(Timeout.Infinite, Timeout.Infinite);
            requestTimeoutTimer.Dispose();

            return response;
        }

        public static string GetResponseData(HttpWebResponse response)
        {
            return GetResponseData(null, response);
        }

        public static string GetResponseData(ISwanClientContext swanClientContext, HttpWebResponse response)
        {
            using (Stream dataStream = GetResponseStream(response))
            {
                // The status and headers are logged before the body is read.
                Log(swanClientContext, response);

                using (var reader = new StreamReader(dataStream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        private static Stream GetResponseStream(HttpWebResponse response)
        {
            Stream dataStream = response.GetResponseStream();

            if (dataStream != null)
            {
                // Content-Encoding is compared in lower case, and gzip is checked before deflate.
                // An empty encoding matches neither, so the raw stream is returned.
                if (response.ContentEncoding.ToLower().Contains("gzip"))
                {
                    dataStream = new GZipStream(dataStream, CompressionMode.Decompress);
                }
                else if (response.ContentEncoding.ToLower().Contains("deflate"))
                {
                    dataStream = new DeflateStream(dataStream, CompressionMode.Decompress);
                }
            }
            return dataStream;
        }

        private static void Log(ISwanClientContext swanClientContext, HttpWebResponse response)
        {
            string copyPasteFriendlyHeaders = response.Headers.ToString().Replace("\r\n", ", ");
            swanClientContext.Log(LoggingLevel.Information, "Response StatusCode {0}, Headers: {1}", response.StatusCode, copyPasteFriendlyHeaders);
        }
    }
}
