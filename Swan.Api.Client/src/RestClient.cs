using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Swan.Api.Client.Exceptions;
using Swan.Api.Client.Extensions;
using Swan.Api.Model;
 
namespace Swan.Api.Client 
{
    /// <summary>
    /// Base for HTTP JSON clients: every verb goes through GetResponseObject, which turns a
    /// WebException into a typed exception where it can.
    /// </summary>
    internal abstract class RestClient : IRestClient
    {
        private readonly ISwanClientContext _swanClientContext;

        protected RestClient(ISwanClientContext swanClientContext)
        {
            _swanClientContext = swanClientContext;
        }

        public T Get<T>(Uri uri, Dictionary<string, string> headers, int timeout = RestHelper.DefaultTimeout, bool gzip = false)
        {
            // GET never carries a body; CreateRequest throws ArgumentException if it is given one.
            T result = GetResponseObject<T>(uri, dataJson: null, headers: headers, timeout: timeout, gzip: gzip);
            return result;
        }

        /// <summary>
        /// <param name="data">Data object that will be sent in the body of the POST request, if any</param>
        /// </summary>
        public T Post<T>(Uri uri, object data, Dictionary<string, string> headers, int timeout = RestHelper.DefaultTimeout, bool gzip = false)
        {
            T result = GetResponseObject<T>(uri, RestHelper.Verb.Post, data, headers, timeout, gzip);
            return result;
        }

        /// <summary>
        /// <param name="dataJson">JSON serialized version of the data object that will be sent in the body of the POST request, if any</param>
        /// </summary>
        public T Post<T>(Uri uri, string dataJson, Dictionary<string, string> headers, int timeout = RestHelper.DefaultTimeout, bool gzip = false)
        {
            T result = GetResponseObject<T>(uri, RestHelper.Verb.Post, dataJson, headers, timeout, gzip);

            return result;
        }

        /// <summary>
        /// <param name="data">Data object that will be sent in the body of the PUT request, if any</param>
        /// </summary>
        public T Put<T>(Uri uri, object data, Dictionary<string, string> headers, int timeout = RestHelper.DefaultTimeout, bool gzip = false)
        {
            T result = GetResponseObject<T>(uri, RestHelper.Verb.Put, data, headers, timeout, gzip);
            return result;
        }

        /// <summary>
        /// <param name="dataJson">JSON serialized version of the data object that will be sent in the body of the PUT request, if any</param>
        /// </summary>
        public T Put<T>(Uri uri, string dataJson, Dictionary<string, string> headers, int timeout = RestHelper.DefaultTimeout, bool gzip = false)
        {
            T result = GetResponseObject<T>(uri, RestHelper.Verb.Put, dataJson, headers, timeout, gzip);
            return result;
        }

        public T Delete<T>(Uri uri, Dictionary<string, string> headers, int timeout = RestHelper.DefaultTimeout, bool gzip = false)
        {
            // The null is named metadataJson so the call binds to the string overload; the object
            // overload would only serialize a null.
            return Delete<T>(uri, metadataJson: null, headers: headers, timeout: timeout, gzip: gzip);
        }

        public T Delete<T>(Uri uri, object metadata, Dictionary<string, string> headers, int timeout = RestHelper.DefaultTimeout, bool gzip = false)
        {
            // Null metadata stays null so that no metadata header is added.
            string metadataJson = metadata == null ? null : metadata.ToJson();

            return Delete<T>(uri, metadataJson, headers, timeout, gzip);
        }

        public T Delete<T>(Uri uri, string metadataJson, Dictionary<string, string> headers, int timeout = RestHelper.DefaultTimeout, bool gzip = false)
        {
            // This adds to the caller's dictionary, so a headers argument of null throws when
            // metadata is given, and reusing one dictionary for two deletes with metadata throws
            // on the duplicate key.
            AddDeleteMetadata(headers, metadataJson);

            T result = GetResponseObject<T>(uri, RestHelper.Verb.Delete, dataJson: null, headers: headers, timeout: timeout, gzip: gzip);
            return result;
        }

        // Use void for delete commands that have no expected response data
        public void Delete(Uri uri, Dictionary<string, string> headers, int timeout = RestHelper.DefaultTimeout, bool gzip = false)
        {
            Delete(uri, metadataJson: null, headers: headers, timeout: timeout, gzip: gzip);
        }

        // Use void for delete commands that have no expected response data
        public void Delete(Uri uri, object metadata, Dictionary<string, string> headers, int timeout = RestHelper.DefaultTimeout, bool gzip = false)
        {
            string metadataJson = metadata == null ? null : metadata.ToJson();

            Delete(uri, metadataJson, headers, timeout, gzip);
        }

        // Use void for delete commands that have no expected response data
        public void Delete(Uri uri, string metadataJson, Dictionary<string, string> headers, int timeout = RestHelper.DefaultTimeout, bool gzip = false)
        {
            AddDeleteMetadata(headers, metadataJson);

            try
            {
                HttpWebRequest request = RestHelper.CreateRequest(_swanClientContext, uri, RestHelper.Verb.Delete, headers: headers, timeout: timeout, gzip: gzip);

                // Should be no response,
                // but attempt to convert into string
                RestHelper.GetResponseObject<string>(_swanClientContext, request);
            }
            catch (WebException wex)
            {
                ParseAndThrowWebException(wex);

                // Reached when ParseAndThrowWebException could not map the exception to one of its own
                throw;
            }
        }

        /// <summary>
        /// DELETE sends no body here, so any metadata travels as JSON in a request header instead.
        /// </summary>
        private static void AddDeleteMetadata(Dictionary<string, string> headers, string metadataJson = null)
        {
            if (metadataJson != null)
            {
                headers.Add("X-API-DeleteMetadata", metadataJson);
            }
        }

        /// <summary>
        /// <param name="data">Optional data object payload to be sent on the request</param>
        /// </summary>
        protected T GetResponseObject<T>(Uri uri, RestHelper.Verb verb = RestHelper.Verb.Get, object data = null, Dictionary<string, string> headers = null, int timeout = RestHelper.DefaultTimeout, bool gzip = false)
        {
            string dataJson = data == null ? null : data.ToJson();

            return GetResponseObject<T>(uri, verb, dataJson, headers, timeout, gzip);
        }

        /// <summary>
        /// <param name="dataJson">Optional data object payload to be sent on the request</param>
        /// </summary>
        protected T GetResponseObject<T>(Uri uri, RestHelper.Verb verb = RestHelper.Verb.Get, string dataJson = null, Dictionary<string, string> headers = null, int timeout = RestHelper.DefaultTimeout, bool gzip = false)
        {
            try
            {
                HttpWebRequest request = RestHelper.CreateRequest(_swanClientContext, uri, verb, data: dataJson, headers: headers, timeout: timeout, gzip: gzip);

                T result = RestHelper.GetResponseObject<T>(_swanClientContext, request);

                return result;
            }
            catch (WebException wex)
            {
                ParseAndThrowWebException(wex);

                // Reached when ParseAndThrowWebException could not map the exception to one of its own
                throw;
            }
        }

        /// <summary>
        /// Determine if the exception is caused by a response with a failure status code and parse it into a strong type
        /// </summary>
        private void ParseAndThrowWebException(WebException ex)
        {
            // Response is null for transport failures such as refused connections or aborts.
            var response = ex.Response as HttpWebResponse;

            // Should only be no response when offline
            if (response == null)
            {
                // A refused connection is matched on the message text (its status is UnknownError on
                // .NET), so only messages that contain "Connection refused" become
                // ServiceUnavailableException; other connect failures fall through to the rethrow in the caller.
                if (ex.Message.Contains("Connection refused"))
                {
                    throw new ServiceUnavailableException(ex.Message, HttpStatusCode.ServiceUnavailable);
                }

                // Timeouts may indicate errors but we cannot really tell
                if (ex.Status == WebExceptionStatus.Timeout || ex.Status == WebExceptionStatus.RequestCanceled)
                {
                    throw new ServiceTimeoutException("Request Timed Out", HttpStatusCode.RequestTimeout);
                }
            }
            else
            {
                // Authentication Error / Invalid Credentials
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw GetUnauthorizedException(response);
                }

                // Authorization Error
                if (response.StatusCode == HttpStatusCode.Forbidden)
                {
                    // The response body is passed on as the exception message.
                    string responseData = RestHelper.GetResponseData(_swanClientContext, response);

                    throw new AuthorizationException(responseData, response.StatusCode);
                }

                // Maintenence Mode
                if (response.StatusCode == HttpStatusCode.ServiceUnavailable)
                {
                    string responseData = RestHelper.GetResponseData(_swanClientContext, response);

                    throw new ServiceUnavailableException(responseData, response.StatusCode);
                }

                // Timeouts reported from the service should be thrown as a known error.
                if (response.StatusCode == HttpStatusCode.RequestTimeout || response.StatusCode == HttpStatusCode.GatewayTimeout)
                {
                    throw new ServiceTimeoutException("Request Timed Out", response.StatusCode);
                }

                // Validation Error / Invalid Request
                if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    throw CreateBadRequestException(response, ex);
                }

                // Any other failure status becomes a generic ClientException carrying the status
                // code.
                throw new ClientException(ex.Message, response.StatusCode);
            }
        }

        /// <summary>
        /// Virtual so that derived clients can shape authentication errors themselves.
        /// </summary>
        protected virtual AuthenticationException GetUnauthorizedException(HttpWebResponse response)
        {
            string responseData = RestHelper.GetResponseData(_swanClientContext, response);

            string errorMessage;
            IList<ApiErrorDto> errors = null;
            try
            {
                // The body is expected to be a JSON list of ApiErrorDto; anything that cannot be
                // parsed falls back to the raw body as the message.
                errors = responseData.FromJson<IList<ApiErrorDto>>();

                // Several error messages are joined with CRLF, for example "Bad user\r\nLocked".
                errorMessage = errors != null ? string.Join("\r\n", errors.Select(ae => ae.Message)) : responseData;
            }
            catch (Exception)
            {
                errorMessage = responseData;
            }

            return new AuthenticationException(errorMessage, response.StatusCode, errors);
        }

        private BadRequestException CreateBadRequestException(HttpWebResponse response, WebException ex)
        {
            string responseData = RestHelper.GetResponseData(_swanClientContext, response);

            // The body is parsed without a guard, so a parse failure here escapes in place of the
            // BadRequestException.
            var badReqResp = responseData.FromJson<BadRequestResponseDto>();

            string errorMessage = ex.Message + (badReqResp == null ? "" : " " + badReqResp.Message);

            // PropertyErrors stays null when there is no model state, rather than being an empty
            // list.
            var propertyErrors = badReqResp == null || badReqResp.ModelState == null ? null : new List<PropertyErrorDto>(badReqResp.ModelState.Count);
            if (propertyErrors != null)
            {
                propertyErrors.AddRange(badReqResp.ModelState.Select(modelState => new PropertyErrorDto(modelState.Key, modelState.Value)));
            }

            return new BadRequestException(errorMessage, response.StatusCode, apiErrors: null, propertyErrors: propertyErrors);
        }
    }
}
