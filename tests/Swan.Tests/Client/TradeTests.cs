using System;
using System.Collections.Concurrent;
using System.Linq;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Booking;
using Xunit;

namespace Swan.Tests.Client
{
    [Collection("server")]
    public class TradeTests
    {
        private readonly ServerFixture _server;

        public TradeTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void A_trade_is_booked_rejected_and_closed_with_answers_on_the_stream()
        {
            using (var session = _server.LogIn())
            using (var client = session.Create(ProductType.SpreadBet))
            {
                var market = client.GetMarket(101);
                // Responses arrive from the stream on another thread, hence the concurrent map
                // keyed by RequestId, subscribed before any submit so none is missed.
                var responses = new ConcurrentDictionary<Guid, TradeBookingResponseDto>();
                market.TradeBookingResponseReceived += (s, e) => responses[e.TradeBookingResponse.RequestId] = e.TradeBookingResponse;
                // Held once and read again later: the Wait.Until checks below rely on this
                // collection following the trades stream.
                var trades = client.OpenTrades;
                Assert.DoesNotContain(trades, t => t.MarketId == 101);

                // Submitting returns only the request; the outcome arrives later on the stream,
                // matched by RequestId.
                var booked = market.SubmitTrade(2);
                Wait.Until(() => responses.ContainsKey(booked.RequestId), "the booking response");
                var opened = responses[booked.RequestId].OpenedTrade;
                Assert.Equal((TradeRejectionReason.None, 2m), (responses[booked.RequestId].RejectionReason, opened.Quantity));
                Wait.Until(() => trades.Any(t => t.InstructionIdentifier.Equals(opened.InstructionIdentifier)), "the new trade on the trades stream");

                // A stake of 1000 is over the server's limit and comes back as a rejection reason,
                // not an exception.
                var rejected = market.SubmitTrade(1000);
                Wait.Until(() => responses.ContainsKey(rejected.RequestId), "the rejection");
                Assert.Equal(TradeRejectionReason.MaxStakeLimitExceeded, responses[rejected.RequestId].RejectionReason);

                var closing = market.CloseTrade(trades.GetTrade(opened.InstructionIdentifier));
                Wait.Until(() => responses.ContainsKey(closing.RequestId), "the closing response");
                Assert.Equal(2m, responses[closing.RequestId].ClosedTrades.Single().ClosedQuantity);
                // The closing response can arrive before the trade leaves the stream, so this
                // waits separately.
                Wait.Until(() => trades.All(t => t.MarketId != 101), "the trade to leave the trades stream");
            }
        }
    }
}
