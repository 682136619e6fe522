using System;
using System.Collections.Generic;

namespace Swan.Api.Client
{
    /// <summary>
    /// Interface to provide mechanism to talk to rest api
    /// </summary>
    internal interface IRestClient
    {
        /// <summary>
        /// Performs a HTTP GET request for the given T
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="uri"></param>
        /// <param name="headers"></param>
        /// <param name="timeout"></param>
        /// <param name="gzip"></param>
        /// <returns></returns>
        T Get<T>(Uri uri, Dictionary<string, string> headers, int timeout = RestHelper.DefaultTimeout, bool gzip = false);

        /// <summary>
        /// Performs a HTTP POST request for the given given T and serializes data
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="uri"></param>
        /// <param name="data"></param>
        /// <param name="headers"></param>
        /// <param name="timeout"></param>
        /// <param name="gzip"></param>
        /// <returns></returns>
        T Post<T>(Uri uri, object data, Dictionary<string, string> headers, int timeout = RestHelper.DefaultTimeout, bool gzip = false);

        /// <summary>
        /// Performs a HTTP POST request for the given given T
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="uri"></param>
        /// <param name="dataJson"></param>
        /// <param name="headers"></param>
        /// <param name="timeout"></param>
        /// <param name="gzip"></param>
        /// <returns></returns>
        T Post<T>(Uri uri, string dataJson, Dictionary<string, string> headers, int timeout = RestHelper.DefaultTimeout, bool gzip = false);

        /// <summary>
        /// Performs a HTTP PUT request for the given given T serializes the given data
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="uri"></param>
        /// <param name="data"></param>
        /// <param name="headers"></param>
        /// <param name="timeout"></param>
        /// <param name="gzip"></param>
        /// <returns></returns>
        T Put<T>(Uri uri, object data, Dictionary<string, string> headers, int timeout = RestHelper.DefaultTimeout, bool gzip = false);

        /// <summary>
        /// Performs a HTTP PUT request for the given given T
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="uri"></param>
        /// <param name="dataJson"></param>
        /// <param name="headers"></param>
        /// <param name="timeout"></param>
        /// <param name="gzip"></param>
        /// <returns></returns>
        T Put<T>(Uri uri, string dataJson, Dictionary<string, string> headers, int timeout = RestHelper.DefaultTimeout, bool gzip = false);

        /// <summary>
        /// Performs a HTTP DELETE request for the given given T
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="uri"></param>
        /// <param name="headers"></param>
        /// <param name="timeout"></param>
        /// <param name="gzip"></param>
        /// <returns></returns>
        T Delete<T>(Uri uri, Dictionary<string, string> headers, int timeout = RestHelper.DefaultTimeout, bool gzip = false);
        
        /// <summary>
        /// Performs a HTTP DELETE request for the given given T, sends metadata in the body of the message (typically for searches)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="uri"></param>
        /// <param name="metadata"></param>
        /// <param name="headers"></param>
        /// <param name="timeout"></param>
        /// <param name="gzip"></param>
        /// <returns></returns>
        T Delete<T>(Uri uri, object metadata, Dictionary<string, string> headers, int timeout = RestHelper.DefaultTimeout, bool gzip = false);

        /// <summary>
        /// Performs a HTTP DELETE request for the given given T, sends metadata in the body of the message (typically for searches)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="uri"></param>
        /// <param name="metadataJson"></param>
        /// <param name="headers"></param>
        /// <param name="timeout"></param>
        /// <param name="gzip"></param>
        /// <returns></returns>
        T Delete<T>(Uri uri, string metadataJson, Dictionary<string, string> headers, int timeout = RestHelper.DefaultTimeout, bool gzip = false);

        /// <summary>
        /// Performs a HTTP DELETE request, ignoring any response
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="headers"></param>
        /// <param name="timeout"></param>
        /// <param name="gzip"></param>
        void Delete(Uri uri, Dictionary<string, string> headers, int timeout = RestHelper.DefaultTimeout, bool gzip = false);

        /// <summary>
        /// Performs a HTTP DELETE request, sends metadata in the body of the message and ignores any response
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="metadata"></param>
        /// <param name="headers"></param>
        /// <param name="timeout"></param>
        /// <param name="gzip"></param>
        void Delete(Uri uri, object metadata, Dictionary<string, string> headers, int timeout = RestHelper.DefaultTimeout, bool gzip = false);

        /// <summary>
        /// Performs a HTTP DELETE request, sends json metadata in the body of the message and ignores any response
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="metadataJson"></param>
        /// <param name="headers"></param>
        /// <param name="timeout"></param>
        /// <param name="gzip"></param>
        void Delete(Uri uri, string metadataJson, Dictionary<string, string> headers, int timeout = RestHelper.DefaultTimeout, bool gzip = false);
    }
}
