using System;
using System.Linq;
using Swan.Api.Client.Exceptions;
using Swan.Public.Api.Trading.Client.v001.Session;
using Swan.Public.Api.Trading.Model.v001;
using Xunit;

namespace Swan.Tests.Client
{
    /// <summary>
    /// The "server" collection shares one ServerFixture and runs its test classes one after
    /// another, so state left on the host carries between tests.
    /// </summary>
    [Collection("server")]
    public class SessionTests
    {
        private readonly ServerFixture _server;

        public SessionTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void Login_reads_configuration_account_and_product_types_and_reports_errors()
        {
            // A fresh, never logged-in session; a wrong password throws instead of returning a
            // result.
            using (var refused = _server.NewSession())
                Assert.Throws<AuthenticationException>(() => refused.Login(null, "demo", "wrong"));

            using (var session = _server.LogIn())
            {
                Assert.Equal("GBP", session.Configuration.Currencies[1].IsoCode);
                Assert.Equal(1001, session.Account.Id);
                Assert.Equal(new[] { 2001, 2002 }, session.Account.TradingAccounts.Select(ta => ta.Id));
                Assert.Equal(new[] { ProductType.SpreadBet, ProductType.CFD }, session.ProductTypes);

                session.ReportErrors(new[] { new SessionError(session.Configuration, new InvalidOperationException("Price feed lost"), "at the market screen") });

                // The shared host keeps reports from earlier tests too, so only the newest one
                // belongs to this call.
                var report = _server.Host.ErrorReports.Last();
                // ClassName comes from the object handed to SessionError, here the configuration.
                Assert.Equal(("demo", "InvalidOperationException", "Price feed lost", "at the market screen", "ConfigurationDto"),
                    (report.Username, report.ExceptionName, report.ErrorMessage, report.AdditionalTrace, report.ClassName));
            }
        }
    }
}
