/*
 * Uses the trading client directly against the shared server fixture. It places, edits and cancels
 * a plain order on market 102, then books a trade on 103 and does the same with a stop order
 * linked to it before closing the trade. Response events are stored in dictionaries keyed by
 * request id, and each step first waits for its response and then for the change to show on the
 * matching orders stream.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Booking;
using Xunit;

namespace Swan.Tests.Client
{
    /// <summary>
    /// The xUnit collection shares one `ServerFixture` instance, and tests in the same collection
    /// do not run in parallel.
    /// </summary>
    [Collection("server")]
    public class OrderTests
    {
        private readonly ServerFixture _server;

        public OrderTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void Orders_and_linked_orders_are_placed_edited_and_cancelled()
        {
            using (var session = _server.LogIn())
            using (var client = session.Create(ProductType.SpreadBet))
            {
                // Answers by request id: order booking, editing and cancelling responses, rejection reason None when done.
                var answers = new ConcurrentDictionary<Guid, OrderRejectionReason>();
                var tradeAnswers = new ConcurrentDictionary<Guid, TradeBookingResponseDto>();
                // Blocks until the response for this request id has been stored, then requires
                // that the request was not rejected.
                void Answered(BookingRequestAcknowledgementDto request, string what)
                {
                    Wait.Until(() => answers.ContainsKey(request.RequestId), what);
                    Assert.Equal(OrderRejectionReason.None, answers[request.RequestId]);
                }

                var market = client.GetMarket(102);
                market.OrderBookingResponseReceived += (s, e) => answers[e.OrderBookingResponse.RequestId] = e.OrderBookingResponse.RejectionReason;
                market.OrderEditingResponseReceived += (s, e) => answers[e.OrderEditingResponse.RequestId] = e.OrderEditingResponse.RejectionReason;
                market.OrderCancellingResponseReceived += (s, e) => answers[e.OrderCancellingResponse.RequestId] = e.OrderCancellingResponse.RejectionReason;
                var orders = client.OpenOrders;
                // The test assumes the user starts with no open orders, so it can later use
                // `Single()` and wait for the stream to be empty.
                Assert.Empty(orders);

                // A quantity of 1 at 200 below the current bid.
                Answered(market.SubmitOrder(1, market.Price.Bid - 200), "the order booking response");
                Wait.Until(() => orders.Any(o => o.MarketId == 102), "the order on the orders stream");
                // `GetOrder` gives a handle whose `Level` can be changed and submitted, unlike the
                // stream entry.
                var order = orders.GetOrder(orders.Single().InstructionIdentifier);
                var level = order.Level - 100;
                order.Level = level;
                Answered(market.EditOrder(order), "the order editing response");
                // A response with no rejection is not enough, so the test also waits for the
                // stream to carry the new level.
                Wait.Until(() => orders.Single().Level == level, "the edited level on the orders stream");
                Answered(market.CancelOrder(order), "the order cancelling response");
                Wait.Until(() => !orders.Any(), "the order to leave the orders stream");

                var tradeMarket = client.GetMarket(103);
                // Events are per market, so market 103 needs its own handlers; trade responses are
                // kept whole, because the opened trade's id is read from them.
                tradeMarket.TradeBookingResponseReceived += (s, e) => tradeAnswers[e.TradeBookingResponse.RequestId] = e.TradeBookingResponse;
                tradeMarket.OrderBookingResponseReceived += (s, e) => answers[e.OrderBookingResponse.RequestId] = e.OrderBookingResponse.RejectionReason;
                tradeMarket.OrderEditingResponseReceived += (s, e) => answers[e.OrderEditingResponse.RequestId] = e.OrderEditingResponse.RejectionReason;
                tradeMarket.OrderCancellingResponseReceived += (s, e) => answers[e.OrderCancellingResponse.RequestId] = e.OrderCancellingResponse.RejectionReason;
                var booked = tradeMarket.SubmitTrade(1);
                Wait.Until(() => tradeAnswers.ContainsKey(booked.RequestId), "the trade booking response");
                // Finds the opened trade through the id carried in the booking response.
                var trade = client.OpenTrades.GetTrade(tradeAnswers[booked.RequestId].OpenedTrade.InstructionIdentifier);
                var linked = trade.LinkedOrders;
                Assert.Empty(linked);
                // A second handle on the trade shares its orders stream; disposing it leaves the first one live.
                using (var again = client.OpenTrades.GetTrade(trade.InstructionIdentifier))
                {
                    Assert.Empty(again.LinkedOrders);
                }

                // A linked order carries the trade's sign; a stop below the price on a long trade comes out as type Limit.
                Answered(tradeMarket.SubmitLinkedOrder(trade, 1, tradeMarket.Price.Bid - 200), "the linked order booking response");
                // The linked order arrives on the trade's own orders stream, not through
                // `OpenOrders`.
                Wait.Until(() => linked.Any(), "the stop order on the trade's orders stream");
                var stop = linked.GetOrder(linked.Single().InstructionIdentifier);
                Assert.Equal(OrderType.Limit, stop.OrderType);
                level = stop.Level - 100;
                stop.Level = level;
                Answered(tradeMarket.EditLinkedOrder(stop), "the linked order editing response");
                Wait.Until(() => linked.Single().Level == level, "the edited stop level");
                Answered(tradeMarket.CancelLinkedOrder(stop), "the linked order cancelling response");
                Wait.Until(() => !linked.Any(), "the stop order to leave the trade's orders stream");

                var closed = tradeMarket.CloseTrade(trade);
                // For closing, only the arrival of the response is awaited, and its content is not
                // checked.
                Wait.Until(() => tradeAnswers.ContainsKey(closed.RequestId), "the closing response");
            }
        }
    }
}
