using System;
using System.Collections.Generic;
using System.Net;
using Swan.Api.Client;
using Swan.Api.Client.Exceptions;
using Swan.Api.Client.Instrumentation;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Model.v001;
using Xunit;

namespace Swan.Tests.Client
{
    /// <summary>How 002's RestClient turns HTTP failures into its exceptions, as 004 relies on.</summary>
    [Collection("server")]
    public class RestErrorTests
    {
        /// <summary>
        /// A bare RestClient subclass lets the tests call Get and Post straight at the fixture's
        /// server, logging only errors.
        /// </summary>
        private class Rest : RestClient
        {
            public Rest() : base(new SwanClientContext("Swan.Tests", null, LoggingLevel.Error, null))
            {
            }
        }

        private readonly ServerFixture _server;
        private readonly Rest _rest = new Rest();
        private readonly Dictionary<string, string> _headers = new Dictionary<string, string>();

        public RestErrorTests(ServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// Paths resolve against ServerFixture.Url by URI rules, so a leading slash, or a base
        /// without a trailing slash, would drop part of the base path.
        /// </summary>
        private static Uri At(string path) => new Uri(new Uri(ServerFixture.Url), path);

        [Fact]
        public void Unauthorized_is_an_authentication_exception_with_the_servers_message()
        {
            var ex = Assert.Throws<AuthenticationException>(() => _rest.Get<string>(At("Account"), _headers));
            Assert.Equal("The session token is missing, invalid or expired.", ex.Message);
        }

        [Fact]
        public void Bad_request_is_a_bad_request_exception_with_the_property_errors()
        {
            // An empty object leaves every field unset, yet only Username is reported; a second
            // property error would fail Assert.Single.
            var ex = Assert.Throws<BadRequestException>(() => _rest.Post<string>(At("Authentication"), "{}", _headers));
            var error = Assert.Single(ex.PropertyErrors);
            Assert.Equal("Username", error.Name);
            Assert.NotEmpty(error.ValidationErrors);
        }

        [Fact]
        public void Not_found_is_a_client_exception_and_an_absent_market()
        {
            // An unknown path gives the plain ClientException carrying 404, while a market lookup
            // turns the same status into MarketNotFoundException carrying the requested id.
            var ex = Assert.Throws<ClientException>(() => _rest.Get<string>(At("Nothing"), _headers));
            Assert.Equal(HttpStatusCode.NotFound, ex.StatusCode);

            using (var session = _server.LogIn())
            using (var client = session.Create(ProductType.SpreadBet))
                Assert.Equal(999, Assert.Throws<MarketNotFoundException>(() => client.GetMarket(999)).Id);
        }

        [Fact]
        public void A_refused_connection_is_service_unavailable()
        {
            // Nothing normally listens on loopback port 1, so the connection is refused at once
            // instead of timing out.
            Assert.Throws<ServiceUnavailableException>(() => _rest.Get<string>(new Uri("http://127.0.0.1:1/Account"), _headers));
        }
    }
}
