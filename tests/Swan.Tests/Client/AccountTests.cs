using System;
using System.Collections.Concurrent;
using System.Linq;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Booking;
using Xunit;

namespace Swan.Tests.Client
{
    [Collection("server")]
    public class AccountTests
    {
        private readonly ServerFixture _server;

        public AccountTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void Account_resources_follow_a_trade_and_history_is_read_by_count_and_dates()
        {
            using (var session = _server.LogIn())
            using (var client = session.Create(ProductType.CFD))
            {
                var account = session.Account;
                var before = account.Resources;
                AccountResourcesDto updated = null;
                account.AccountResourcesUpdated += (s, e) => updated = e.AccountResources;
                // Responses are keyed by request id because they arrive on the stream's thread.
                var responses = new ConcurrentDictionary<Guid, TradeBookingResponseDto>();
                var market = client.GetMarket(201);
                market.TradeBookingResponseReceived += (s, e) => responses[e.TradeBookingResponse.RequestId] = e.TradeBookingResponse;

                var booked = market.SubmitTrade(1);
                // The resources event must report a higher margin requirement once the trade is
                // open.
                Wait.Until(() => updated != null && updated.MarginRequirement > before.MarginRequirement, "resources with the new trade's margin");
                Assert.True(account.Resources.MarginRequirement > before.MarginRequirement);
                Wait.Until(() => responses.ContainsKey(booked.RequestId), "the booking response");
                var closed = market.CloseTrade(client.OpenTrades.GetTrade(responses[booked.RequestId].OpenedTrade.InstructionIdentifier));
                // After the close, the margin requirement must return exactly to its value before
                // the trade.
                Wait.Until(() => responses.ContainsKey(closed.RequestId) && updated.MarginRequirement == before.MarginRequirement, "resources after the close");

                // Get(n) returns the latest n history entries.
                var latest = session.AccountHistory.Get(2);
                Assert.Equal(2, latest.Count);
                Assert.Equal("UK 100 Cash CFD", latest[0].MarketName); // the close just made, newest first
                // A window from 30 to 2 days ago leaves out today's entries and returns the three
                // seeded amounts in this order.
                var seeded = session.AccountHistory.Get(DateTime.UtcNow.AddDays(-30), DateTime.UtcNow.AddDays(-2));
                Assert.Equal(new[] { -4.27m, -360m, 63m }, seeded.Select(h => h.Amount));
            }
        }
    }
}
